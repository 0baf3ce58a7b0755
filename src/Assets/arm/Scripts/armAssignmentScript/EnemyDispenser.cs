using UnityEngine;

public class EnemyDispenser : MonoBehaviour
{
    public GameObject enemyPrefab;
    public float spawnRate = 2f;    // Enemies per second
    public float spawnRadius = 1f;  // Area radius for the hole

    void Start()
    {
        StartCoroutine(SpawnEnemies());
    }

    private System.Collections.IEnumerator SpawnEnemies()
    {
        while (true)
        {
            SpawnEnemy();
            yield return new WaitForSeconds(1f / spawnRate);
        }
    }

    private void SpawnEnemy()
    {
        // Randomize a position within a small hole (using a 2D circle radius)
        Vector2 randomOffset = Random.insideUnitCircle * spawnRadius;

        // Apply the offset to the dispenser’s position
        Vector3 spawnPosition = transform.position + new Vector3(randomOffset.x, randomOffset.y, 0f);

        // Instantiate the enemy at that position
        Instantiate(enemyPrefab, spawnPosition, Quaternion.identity);
    }

    private void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.yellow;
        Gizmos.DrawWireSphere(transform.position, spawnRadius);
    }
}
