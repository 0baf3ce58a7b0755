using UnityEngine;

public class BulletDestroyer : MonoBehaviour
{
    public string zoneTag = "DestroyZone"; // Tag to identify the destroy zone

    void OnTriggerEnter2D(Collider2D other)
    {
        // Check if the collider that ENTERED the trigger is the zone that was struck
        if (other.CompareTag(zoneTag))
        {
            Destroy(gameObject); // Destroy THIS bullet, not any arbitrary game object
        }
    }
}
