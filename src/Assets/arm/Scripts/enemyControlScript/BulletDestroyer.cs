using UnityEngine;

public class BulletDestroyer : MonoBehaviour
{
    public string zoneTag = "DestroyZone"; // Tag to identify the destroy zone

    /// <summary>
    /// Needs a trigger collider involved and a Rigidbody2D on one side to be called.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        // Check if the collider that entered the trigger is the destroy zone
        if (other.CompareTag(zoneTag))
        {
            Destroy(gameObject); // Destroy this bullet
        }
    }
}
