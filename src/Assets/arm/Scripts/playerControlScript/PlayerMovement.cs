using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    public float moveSpeed = 5f;
    public float boostSpeed = 10f;
    public Rigidbody2D rb;
    public AudioClip boostSound; // The sound to play when boosting
    public Color boostColor = new Color(1f, 0.5f, 0f, 1f); // Burnt orange color
    public Color overheatColor = Color.blue; // Blue color for overheat
    public Color overheatFlashColor = new Color(0f, 0f, 0.5f, 1f); // Darker blue for flashing

    public AudioSource audioSource; // The AudioSource component

    private Vector2 movement;
    private bool isBoosting;
    private SpriteRenderer spriteRenderer; // Reference to the SpriteRenderer component
    private Color originalColor; // Store the original color
    private float boostHoldTime; // Track how long the boost has been held
    private bool isOverheated;
    private float overheatTimer;
    private float overheatCooldown = 3f; // 3 seconds cooldown
    public float flashInterval = 0.2f; // Interval for flashing in seconds
    private float flashTimer;
    private bool isFlashing;

    void Start()
    {
        // Automatically get the AudioSource component attached to the same GameObject
        audioSource = GetComponent<AudioSource>();
        if (audioSource == null)
        {
            // If the AudioSource component is not found, add one automatically
            audioSource = gameObject.AddComponent<AudioSource>();
        }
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
    }

    void Update()
    {
        float moveHorizontal = Input.GetAxis("Horizontal");
        float moveVertical = Input.GetAxis("Vertical");

        movement = new Vector2(moveHorizontal, moveVertical);

        if (isOverheated)
        {
            overheatTimer += Time.deltaTime;
            // Handle overheat cooldown
            if (overheatTimer >= overheatCooldown)
            {
                isOverheated = false;
                overheatTimer = 0f;
                spriteRenderer.color = originalColor;
            }
            else
            {
                // Flash between blue and darker blue
                flashTimer += Time.deltaTime;
                if (flashTimer >= flashInterval)
                {
                    isFlashing = !isFlashing;
                    flashTimer = 0f;
                    spriteRenderer.color = isFlashing ? overheatFlashColor : overheatColor;
                }
            }
        }
        else if (Input.GetButton("Fire1"))
        {
            boostHoldTime += Time.deltaTime;

            // Check for overheat condition
            if (boostHoldTime >= 3f)
            {
                isOverheated = true;
                isBoosting = false;
                boostHoldTime = 0f;
                spriteRenderer.color = overheatColor; // Change to overheat color
            }
            else
            {
                if (!isBoosting)
                {
                    isBoosting = true;
                    audioSource.PlayOneShot(boostSound);

                    // Change sprite color to the boost color
                    spriteRenderer.color = boostColor;
                }
            }
        }
        else
        {
            if (isBoosting)
            {
                isBoosting = false;
                spriteRenderer.color = originalColor;
                boostHoldTime = 0f; // Reset boost hold time
            }
        }
    }

    void FixedUpdate()
    {
        if (isBoosting)
        {
            rb.velocity = movement.normalized * boostSpeed;
        }
        else
        {
            rb.velocity = movement.normalized * moveSpeed;
        }
    }
}
