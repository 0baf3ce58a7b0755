using UnityEngine;

public class HighScoreManager : MonoBehaviour
{
    private const string HighScoreKey = "HighScore";

    // Save the high score if the current score is higher
    public void SaveHighScore(int currentScore)
    {
        int highScore = PlayerPrefs.GetInt(HighScoreKey, 0); // Retrieve the current high score

        if (currentScore > highScore)
        {
            PlayerPrefs.SetInt(HighScoreKey, currentScore); // Save the new high score
            PlayerPrefs.Save(); // Ensure the data is saved
            Debug.Log("New High Score: " + currentScore);
        }
    }

    // Retrieve the high score
    public int GetHighScore()
    {
        return PlayerPrefs.GetInt(HighScoreKey, 0); // Default is 0 if no high score exists
    }

    // Optional: Reset the high score
    public void ResetHighScore()
    {
        PlayerPrefs.DeleteKey(HighScoreKey);
        Debug.Log("High Score Reset.");
    }
}
