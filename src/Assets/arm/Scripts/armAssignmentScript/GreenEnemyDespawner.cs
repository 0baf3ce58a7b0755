using UnityEngine;

public class GreenEnemyDespawner : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D collision)
    {
        // Check if the other object has the "greenEnemy" tag
        if (collision.CompareTag("greenEnemy"))
        {
            // Destroy the object
            Destroy(collision.gameObject);
        }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        // Optional: Use this if the green enemy is supposed to collide with your arm instead of triggering it
        if (collision.gameObject.CompareTag("greenEnemy"))
        {
            Destroy(collision.gameObject);
        }
    }
}
