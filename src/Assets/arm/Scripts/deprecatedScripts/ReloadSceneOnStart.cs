using UnityEngine;
using UnityEngine.SceneManagement;

public class ReloadSceneOnStart : MonoBehaviour
{
    // Reference to the game over screen and victory screen objects
    public GameObject gameOverScreen;
    public GameObject victoryScreen;

    void Update()
    {
        // Check if the gameOverScreen or victoryScreen are active
        if (gameOverScreen.activeSelf || victoryScreen.activeSelf)
        {
            // Check if the start button on the controller is pressed
            if (Input.GetButtonDown("Start"))
            {
                ReloadCurrentScene();
            }
        }
    }

    void ReloadCurrentScene()
    {
        // Get the current scene and reload it
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
