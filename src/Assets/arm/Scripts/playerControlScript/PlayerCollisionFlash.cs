using UnityEngine;

public class PlayerCollisionFlash : MonoBehaviour
{
    public float flashDuration = 0.2f;
    public Color flashColor = Color.red; // You can set this to any color
    public AudioClip collisionSound; // The sound to play on collision
    public GameObject gameOverScreen; // Reference to the game over screen
    public GameObject winScreen;

    private SpriteRenderer spriteRenderer;
    private Color originalColor;

    private AudioSource audioSource; // Reference to the AudioSource component
    private float flashTimer;
    private bool isFlashing;

    public PlayerMovement playerMovement; // Reference to the PlayerMovement script
    public CountdownTimer countdownTimer; // Reference to the CountDownTimer script

    void Start()
    {
        // Get the SpriteRenderer component
        spriteRenderer = GetComponent<SpriteRenderer>();
        if (spriteRenderer == null)
        {
            Debug.LogError("SpriteRenderer component not found on player!");
            enabled = false; // Disable this script if SpriteRenderer is not found
            return;
        }

        // Store the original color
        originalColor = spriteRenderer.color;

        // Ensure there is an AudioSource component attached to this GameObject
        audioSource = GetComponent<AudioSource>();
        if (audioSource == null)
        {
            audioSource = gameObject.AddComponent<AudioSource>();
        }

        // Ensure the game over screen is not active on start
        if (gameOverScreen != null)
        {
            gameOverScreen.SetActive(false);
        }
        else
        {
            Debug.LogError("Game Over Screen not assigned!");
        }

        // Ensure the playerMovement script is assigned
        if (playerMovement == null)
        {
            Debug.LogError("PlayerMovement script not assigned!");
        }

        if (countdownTimer == null)
        {
            Debug.LogError("CountDownTimer script not assigned!");
        }
    }

    void Update()
    {
        // Manage flashing for a fixed duration
        if (isFlashing)
        {
            flashTimer -= Time.deltaTime;
            if (flashTimer <= 0)
            {
                isFlashing = false;
                // Revert to the original color
                spriteRenderer.color = originalColor;
            }
        }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        // Check if the collision game object's tag is "greenEnemy" or "unfriendly"
        if (collision.gameObject.CompareTag("greenEnemy") || collision.gameObject.CompareTag("unfriendly"))
        {
            if (countdownTimer != null && countdownTimer.IsVictoryTriggered())
            {
                // If victory has been triggered, do not trigger the collision effects
                return;
            }

            // Optionally, change the sprite color to the flash color for a fixed duration
            Flash();

            // Play the collision sound
            PlayCollisionSound();

            // Trigger game over
            GameOver();

        }
    }

    void Flash()
    {
        isFlashing = true;
        flashTimer = flashDuration;
        spriteRenderer.color = flashColor; // Immediate color change on collision
    }

    void PlayCollisionSound()
    {
        if (collisionSound != null && audioSource != null)
        {
            audioSource.PlayOneShot(collisionSound); // Play the collision sound
        }
    }

    void GameOver()
    {
        if (gameOverScreen != null && playerMovement != null && !winScreen.activeSelf)
        {
            gameOverScreen.SetActive(true);
            playerMovement.enabled = false; // Disable player movement
        }
    }
}
