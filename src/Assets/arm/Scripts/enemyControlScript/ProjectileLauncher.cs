using UnityEngine;

public class ProjectileLauncher : MonoBehaviour
{
    public GameObject projectilePrefab; // Projectile prefab
    public float projectileSpeed = 10f; // Speed of the projectile
    public float fireRate = 1f; // Projectiles per second
    private float nextFireTime = 0f; // Time when the next projectile is fired

    void Update()
    {
        // nextFireTime starts at 0, so the first shot fires on the first frame. At most one shot
        // is fired per frame.
        if (Time.time >= nextFireTime)
        {
            FireProjectile();
            // A fireRate of 2 gives 0.5 s between shots. A fireRate of 0 makes the interval
            // infinite, so only the first shot is fired.
            nextFireTime = Time.time + 1f / fireRate;
        }
    }

    void FireProjectile()
    {
        if (projectilePrefab != null)
        {
            // Instantiate the projectile at the GameObject's current position
            GameObject projectile = Instantiate(projectilePrefab, transform.position, Quaternion.identity);

            // Ensure it is facing forward along the 2D plane
            projectile.transform.rotation = Quaternion.identity;

            // Apply velocity to the projectile in 2D
            Rigidbody2D rb = projectile.GetComponent<Rigidbody2D>();
            if (rb != null)
            {
                // Always fires world-left, whatever the launcher's rotation.
                rb.velocity = Vector3.left * projectileSpeed;
            }
            else
            {
                Debug.LogError("Projectile prefab does not have a Rigidbody2D component!");
                // Removes the instance so a broken prefab does not leave motionless copies behind.
                Destroy(projectile); // Prevent a null reference issue
            }
        }
        else
        {
            Debug.LogError("Projectile prefab not assigned!");
        }
    }
}
