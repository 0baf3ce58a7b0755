using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections; // Required for coroutines

/// <summary>
/// Counts captured green enemies. Touching a fake enemy instead reloads gameSceneName after
/// fakeEnemyDelay seconds.
/// </summary>
public class ArmCollision : MonoBehaviour
{
    public int captureCount = 0; // Counter for how many "greenEnemy" objects have been destroyed
    public AudioClip captureSound; // The sound to play when an enemy is captured
    private AudioSource audioSource; // The AudioSource component
    public string gameSceneName = "gameScene"; // Name of the scene to load after a delay
    public float fakeEnemyDelay = 1.0f; // Delay in seconds before loading the game scene
    public GameObject victoryScreen; // Victory screen game object

    public HighScoreManager highScoreManager; // Reference to the HighScoreManager script

    void Start()
    {
        // Ensure there is an AudioSource component attached to this GameObject
        audioSource = GetComponent<AudioSource>();
        if (audioSource == null)
        {
            audioSource = gameObject.AddComponent<AudioSource>();
        }
    }

    void Update()
    {
        // Check if the victory screen is active
        if (victoryScreen != null && victoryScreen.activeSelf)
        {
            // Save the high score when the victory screen appears
            if (highScoreManager != null)
            {
                // Runs on every frame the victory screen stays active, so the same count is passed
                // again each frame.
                highScoreManager.SaveHighScore(captureCount);
            }
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        // Check if the collider is on an enemy with the tag "greenEnemy"
        if (collision.CompareTag("greenEnemy"))
        {
            // The tags are checked in this order. An object tagged greenEnemy is never treated as
            // a fake one.
            HandleGreenEnemyCollision(collision);
        }
        // Check if the collider is on an enemy with the tag "fakeEnemy"
        else if (collision.CompareTag("fakeEnemy"))
        {
            HandleFakeEnemyCollision(collision);
        }
    }

    void HandleGreenEnemyCollision(Collider2D collision)
    {
        // Destroy the "greenEnemy" object
        Destroy(collision.gameObject);

        // Increment the capture count
        captureCount++;

        // Log the new count (optional)
        Debug.Log("Captured greenEnemy. Capture Count: " + captureCount);

        // Play the capture sound if assigned
        if (captureSound != null && audioSource != null)
        {
            // PlayOneShot lets captures close together overlap instead of restarting one clip.
            audioSource.PlayOneShot(captureSound);
        }
    }

    /// <summary>
    /// Every fake hit starts its own delayed load, so two hits inside the delay queue two loads.
    /// </summary>
    void HandleFakeEnemyCollision(Collider2D collision)
    {
        // Play the capture sound if assigned
        if (captureSound != null && audioSource != null)
        {
            audioSource.PlayOneShot(captureSound);
        }

        // Destroy the "fakeEnemy" object
        Destroy(collision.gameObject);

        // Start coroutine to load the game scene after a delay
        StartCoroutine(LoadSceneAfterDelay(fakeEnemyDelay));
    }

    /// <summary>
    /// WaitForSeconds uses scaled time, so with Time.timeScale at 0 the load never happens.
    /// </summary>
    private IEnumerator LoadSceneAfterDelay(float delay)
    {
        // Wait for the specified delay
        yield return new WaitForSeconds(delay);

        // Load the game scene
        LoadGameScene();
    }

    void LoadGameScene()
    {
        // Load the specified scene by name
        SceneManager.LoadScene(gameSceneName);
    }
}
