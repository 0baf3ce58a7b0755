using UnityEngine;
using UnityEngine.UI; // Required for UI elements

public class HighScoreDisplay : MonoBehaviour
{
    public Text highScoreText; // UI Text element to display the high score
    public HighScoreManager highScoreManager; // Reference to the HighScoreManager script

    void Start()
    {
        // Display the high score when the game starts
        if (highScoreText != null && highScoreManager != null)
        {
            highScoreText.text = "Best: " + highScoreManager.GetHighScore();
        }
    }
}
