using UnityEngine;

/// <summary>
/// CameraController is on the shooting camera, which is on while the ball flies.
/// It follows the ball at the offset it had from the ball when the ball was last held.
/// </summary>
public class CameraController : MonoBehaviour {
    public GameObject ball;
    private Vector3 offset;

    /// <summary>
    /// LateUpdate runs after every Update, so the ball's position for this frame is already set.
    /// </summary>
    void LateUpdate() {
        transform.position = ball.transform.position + offset;
    }

    // Called every frame while the player holds the ball
    public void resetOffset() {
        offset = transform.position - ball.transform.position;
    }
}
