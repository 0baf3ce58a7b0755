using UnityEngine;

/// <summary>
/// Slingshot control. Pulling the right stick past 0.5 charges, and easing it back under 0.5 fires
/// the arm opposite the pull. The arm then returns after stayDuration unless attached.
/// </summary>
public class ProjectArmOnRelease : MonoBehaviour
{
    public Transform armTransform; // Reference to the Small Rectangle
    public float extendMultiplier = 5f; // How far the arm will extend
    public float stayDuration = 1f; // How long the arm stays extended before returning (if not attached)
    public float disableColliderDelay = 0.5f; // Delay before disabling the collider
    public AudioClip extendSound; // The sound to play when the arm extends
    public Color disabledColor = new Color(0, 0.5f, 0, 1); // Custom green color

    public GameObject gameOverScreen; // Reference to the game over screen
    public GameObject victoryScreen; // Reference to the victory screen

    private bool isCharging;
    private Vector2 chargeDirection;
    private Vector3 initialPosition;
    private Quaternion initialRotation;
    private Vector3 extendedWorldPosition;
    public Transform originalParent;
    private CircleCollider2D circleCollider;
    private AudioSource audioSource;
    private bool soundPlaying;
    private SpriteRenderer spriteRenderer; // Reference to the SpriteRenderer
    private Color originalColor; // Store the original color

    private float stayTimer;

    public bool isExtended;
    public bool isAttached = false; // Flag to indicate if the arm is attached to a door

    void Start()
    {
        // Stored relative to the original parent. ProjectArm and RetractArm both rely on it being
        // in that space.
        initialPosition = armTransform.localPosition;
        originalParent = armTransform.parent; // Store the original parent
        circleCollider = armTransform.GetComponent<CircleCollider2D>();

        if (circleCollider == null)
        {
            Debug.LogError("CircleCollider2D not found on armTransform!");
        }

        audioSource = GetComponent<AudioSource>();
        if (audioSource == null)
        {
            audioSource = gameObject.AddComponent<AudioSource>();
        }

        // The clip is set once here, so assigning extendSound later has no effect.
        audioSource.clip = extendSound;

        // Get the SpriteRenderer component
        spriteRenderer = armTransform.GetComponent<SpriteRenderer>();

        if (spriteRenderer == null)
        {
            Debug.LogError("SpriteRenderer component not found on armTransform!");
            return; // Exit if the SpriteRenderer is not found
        }

        // Store the original color
        originalColor = spriteRenderer.color;
    }

    void Update()
    {
        // Get input from the right joystick on the gamepad
        float horizontal = Input.GetAxis("RightHorizontal");
        float vertical = Input.GetAxis("RightVertical");

        // Create a vector from the joystick input
        Vector2 input = new Vector2(horizontal, vertical);

        // Check if the joystick is released and the arm is not extended
        if (input.magnitude <= 0.1f && !isExtended)
        {
            // Disable all child objects of this script's GameObject
            foreach (Transform child in transform)
            {
                child.gameObject.SetActive(false);
            }
        }
        else if (!isExtended) // Enable children when not extended and joystick is active
        {
            foreach (Transform child in transform)
            {
                child.gameObject.SetActive(true);
            }
        }

        // This is recomputed every frame the stick is held. The direction locks in from the last
        // frame above 0.5. For example, stick (0.8, 0) gives chargeDirection (-1, 0).
        if (input.magnitude > 0.5f && !isExtended) // Check if the joystick is mostly extended and the arm is back
        {
            isCharging = true;
            chargeDirection = -input.normalized; // Calculate charge direction
            initialRotation = armTransform.rotation; // Store the initial rotation
        }

        // The fire threshold equals the charge threshold, so a drop from 0.6 to 0.4 in one frame
        // fires.
        if (isCharging && input.magnitude < 0.5f) // Check if joystick is released from an extended position
        {
            isCharging = false;
            ProjectArm(); // Extend the arm
        }

        // Keep the arm extended if 'isExtended' is true and not attached
        if (isExtended && !isAttached)
        {
            // The countdown is skipped while attached, so the arm stays out until isAttached is
            // cleared elsewhere.
            stayTimer -= Time.deltaTime;
            if (stayTimer <= 0)
            {
                RetractArm(); // Return to original position after the stay duration
            }
        }

        // Check if gameOverScreen and victoryScreen are active and disable collider if true
        if ((gameOverScreen != null && gameOverScreen.activeSelf) || (victoryScreen != null && victoryScreen.activeSelf))
        {
            // Called on every frame either screen is active.
            DisableCollider();
        }
    }

    void ProjectArm()
    {
        // Calculate the new world position for the arm
        extendedWorldPosition = armTransform.parent.TransformPoint(initialPosition + (Vector3)(chargeDirection * extendMultiplier));

        // Temporarily detach the arm to move it independently
        armTransform.parent = null;

        // Set the new world position and rotation
        armTransform.position = extendedWorldPosition;
        // Faces opposite to the rotation recorded while charging.
        armTransform.rotation = initialRotation * Quaternion.Euler(0, 0, 180f);

        isExtended = true;
        stayTimer = stayDuration; // Set the stay timer

        // Disable collider after a delay if not attached to a door
        if (!isAttached)
        {
            // Invoked by string name, so renaming DisableCollider stops this call with no compile
            // error.
            Invoke("DisableCollider", disableColliderDelay);
        }

        // Play sound when the arm extends
        if (extendSound != null && audioSource != null && !soundPlaying)
        {
            audioSource.Play();
            // Blocks a replay until RetractArm clears the flag.
            soundPlaying = true;
        }
        // Disable all child objects of this script's GameObject
        foreach (Transform child in transform)
        {
            child.gameObject.SetActive(false);
        }
    }

    void DisableCollider()
    {
        // An attached arm keeps its collider and colour.
        if (circleCollider != null && !isAttached)
        {
            circleCollider.enabled = false;

            // Change sprite color to the custom green color
            if (spriteRenderer != null)
            {
                spriteRenderer.color = disabledColor;
            }
        }
    }

    void RetractArm()
    {
        // Stay in place while attached to a door
        if (isAttached)
        {
            // isExtended stays true here, so no new charge can start while attached.
            return;
        }

        armTransform.parent = originalParent; // Restore original parent
        armTransform.localPosition = initialPosition; // Return to relative position
        // Resets to world identity, not to initialRotation.
        armTransform.rotation = Quaternion.identity; // Reset the rotation

        isExtended = false;

        // Re-enable collider
        if (circleCollider != null)
        {
            circleCollider.enabled = true;

            // Restore the original sprite color
            if (spriteRenderer != null)
            {
                spriteRenderer.color = originalColor;
            }
        }

        // audioSource is non-null because Start adds one when missing.
        audioSource.Stop(); // Stop the sound
        soundPlaying = false;

        // Enable all child objects of this script's GameObject
        foreach (Transform child in transform)
        {
            child.gameObject.SetActive(true);
        }
    }
}
