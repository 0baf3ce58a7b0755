using UnityEngine;

/// <summary>
/// Sits on the doorknob, which must be a child of the door; opening destroys that parent, so the
/// door and all its children go together.
/// </summary>
public class DestroyDoorknobParent : MonoBehaviour
{
    public Transform playerArm; // Drag your player's arm into this field
    public string doorknobTag = "Doorknob"; // Tag for the doorknob object

    // Detect when the arm stays inside the trigger zone
    void OnTriggerStay2D(Collider2D other)
    {
        // Logs on every physics step while any collider stays inside the trigger.
        Debug.Log("Trigger Stay Detected");

        // Check if the other object is the player's arm
        if (other.transform == playerArm)
        {
            Debug.Log("Player Arm Collision Detected");

            // Check if this object has the doorknob tag
            if (transform.CompareTag(doorknobTag))
            {
                Debug.Log("Doorknob Tag Match");

                // Check if the arm is not a child of the player
                if (playerArm.parent == null)
                {
                    Debug.Log($"Destroying Parent of {transform.name}");

                    // Destroy the parent object (DoorknobParent)
                    Destroy(transform.parent.gameObject);
                }
                else
                {
                    Debug.Log("Arm is still a child of the player, doorknob not destroyed.");
                }
            }
            else
            {
                Debug.Log("Doorknob Tag Mismatch");
            }
        }
        else
        {
            Debug.Log("Other Collider Detected");
        }
    }
}
