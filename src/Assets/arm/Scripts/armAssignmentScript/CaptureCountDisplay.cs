using UnityEngine;
using UnityEngine.UI; // Required for UI elements

public class CaptureCountDisplay : MonoBehaviour
{
    public Text captureCountText; // UI Text element to display the count
    public ArmCollision armCollision; // Reference to the ArmCollision script

    void Update()
    {
        // Update the UI text to show the current capture count
        if (captureCountText != null && armCollision != null)
        {
            captureCountText.text = "Captured: " + armCollision.captureCount;
        }
    }
}
