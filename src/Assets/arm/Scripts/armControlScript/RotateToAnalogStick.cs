using UnityEngine;

public class RotateToAnalogStick : MonoBehaviour
{
    public Transform rectangleTransform; // Reference to the Rectangle's transform

    void Update()
    {
        // Get input from the right joystick on the gamepad
        float horizontal = Input.GetAxis("RightHorizontal");
        float vertical = Input.GetAxis("RightVertical");

        // Create a vector from the joystick input
        Vector2 input = new Vector2(horizontal, vertical);

        // Check if there's any input to prevent unwanted reset
        if (input.magnitude > 0.01f)
        {
            // Calculate the angle based on the joystick input
            float angle = Mathf.Atan2(input.y, input.x) * Mathf.Rad2Deg;

            // Rotate the rectangle to match the joystick direction
            rectangleTransform.rotation = Quaternion.Euler(0f, 0f, angle);
        }
    }
}
