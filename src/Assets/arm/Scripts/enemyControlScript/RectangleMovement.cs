using UnityEngine;

public class RectangleMovement : MonoBehaviour
{
    public float moveSpeed = 5f; // Speed of the object
    public float rectangleWidth = 10f; // Width of the rectangle
    public float rectangleHeight = 6f; // Height of the rectangle

    private Vector3 startPosition;
    private Vector3[] waypoints;
    private int currentWaypointIndex = 0;

    void Start()
    {
        // Store the initial position of the object
        startPosition = transform.position;

        // Define the waypoints of the rectangle relative to the start position
        waypoints = new Vector3[]
        {
            startPosition,
            startPosition + new Vector3(rectangleWidth, 0, 0),  // Move right
            startPosition + new Vector3(rectangleWidth, rectangleHeight, 0),  // Move up
            startPosition + new Vector3(0, rectangleHeight, 0),  // Move left
            startPosition  // Move back to the start position
        };

        StartCoroutine(MoveInRectangle());
    }

    System.Collections.IEnumerator MoveInRectangle()
    {
        while (true)
        {
            Vector3 targetPosition = waypoints[currentWaypointIndex];

            // Ends exactly, because MoveTowards returns the target once it is within one step.
            while (transform.position != targetPosition)
            {
                transform.position = Vector3.MoveTowards(transform.position, targetPosition, moveSpeed * Time.deltaTime);
                // One step per frame, so moveSpeed is in units per second.
                yield return null;
            }

            // Move to the next waypoint
            currentWaypointIndex = (currentWaypointIndex + 1) % waypoints.Length;
        }
    }
}
