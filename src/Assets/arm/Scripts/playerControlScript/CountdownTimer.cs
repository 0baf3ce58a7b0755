using UnityEngine;
using UnityEngine.UI; // Ensure this namespace is included if using UI components

/// <summary>
/// Counts down in whole-second ticks. Reaching zero is a victory, and the game-over screen stops
/// the count.
/// </summary>
public class CountdownTimer : MonoBehaviour
{
    public float countdownTime = 30f; // Countdown time in seconds
    public Text timerText; // Reference to the UI Text component
    public GameObject gameOverScreen;
    public GameObject victoryScreen;
    public PlayerMovement playerMovement;

    private float currentTime;
    private bool timerRunning;
    private bool victoryTriggered;

    void Start()
    {
        currentTime = countdownTime;
        timerRunning = true;
        UpdateTimerText();
        // The text shows the full time, e.g. "30", before the first tick.
        StartCoroutine(Countdown());

        if (gameOverScreen == null)
        {
            Debug.LogError("Game Over Screen not assigned!");
        }

        if (victoryScreen == null)
        {
            Debug.LogError("Victory Screen not assigned!");
        }
        else
        {
            // Ensure the victory screen is not active on start
            victoryScreen.SetActive(false);
        }

        // Ensure the playerMovement script is assigned
        if (playerMovement == null)
        {
            Debug.LogError("PlayerMovement script not assigned!");
        }
    }

    System.Collections.IEnumerator Countdown()
    {
        while (timerRunning && currentTime > 0)
        {
            // Decrements after each wait. A countdownTime of 2.5 goes 1.5, 0.5, −0.5, and victory
            // fires on the third tick.
            yield return new WaitForSeconds(1f);

            // Stop here if the timer was stopped while waiting
            if (!timerRunning)
            {
                // Stops a victory from firing if game over appears during the one-second wait.
                yield break;
            }

            currentTime -= 1f;
            UpdateTimerText();

            // Trigger victory when timer reaches 0
            if (currentTime <= 0f)
            {
                // Cleared before Victory, so the loop exits and victory fires only once.
                timerRunning = false;
                Victory();
            }
        }
    }

    void UpdateTimerText()
    {
        if (timerText != null)
        {
            // Update the timer text
            timerText.text = currentTime.ToString("F0");
        }
        else
        {
            Debug.LogError("Timer Text UI element not assigned!");
        }
    }

    // Method to stop the timer
    public void StopTimer()
    {
        timerRunning = false;
    }

    void Update()
    {
        // Stop the timer if the game over screen is active
        if (gameOverScreen != null && gameOverScreen.activeSelf && timerRunning)
        {
            StopTimer();
        }
    }

    void Victory()
    {
        // If either reference is missing, nothing is shown and victoryTriggered stays false.
        if (victoryScreen != null && playerMovement != null)
        {
            victoryScreen.SetActive(true);
            playerMovement.enabled = false; // Disable player movement
            victoryTriggered = true;
        }
    }

    public bool IsVictoryTriggered()
    {
        return victoryTriggered;
    }

}
