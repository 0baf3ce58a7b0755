using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    public Transform target; // The target to follow (e.g., the player)
    public Vector3 offset; // The offset to maintain from the target

    void LateUpdate()
    {
        if (target != null)
        {
            // Calculate the new camera position with the offset
            Vector3 newPosition = target.position + offset;

            // Lock the camera's position to the new position
            transform.position = newPosition;
        }
    }
}
