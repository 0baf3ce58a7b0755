using UnityEngine;

public class Letterbox : MonoBehaviour
{
    public float targetAspectRatio = 16.0f / 9.0f; // Target aspect ratio (16:9 in example)
    private Camera mainCamera;

    void Start()
    {
        mainCamera = GetComponent<Camera>();

        if (mainCamera == null)
        {
            Debug.LogError("Camera component not found!");
            return;
        }

        SetLetterbox();
    }

    void Update()
    {
        SetLetterbox(); // Ensure the aspect ratio remains consistent
    }

    void SetLetterbox()
    {
        float windowAspectRatio = (float)Screen.width / Screen.height;

        if (windowAspectRatio != targetAspectRatio)
        {
            if (windowAspectRatio > targetAspectRatio)
            {
                // Pillarbox (left and right black bars)
                float scaledWidth = targetAspectRatio / windowAspectRatio; 
                mainCamera.rect = new Rect((1f - scaledWidth) / 2f, 0, scaledWidth, 1);
            }
            else
            {
                // Letterbox (top and bottom black bars)
                float scaledHeight = windowAspectRatio / targetAspectRatio;
                mainCamera.rect = new Rect(0, (1f - scaledHeight) / 2f, 1, scaledHeight);
            }
        }
        else
        {
            // No letterboxing
            mainCamera.rect = new Rect(0, 0, 1, 1);
        }
    }
}
