using UnityEngine;

/// <summary>
/// ScoreArea is the trigger inside the rim.
/// The ball entering it counts one goal for the player, only once per shot.
/// </summary>
public class ScoreArea : MonoBehaviour {
    public GameObject player;
    private bool hitFirstScoreArea = false;

    private void OnTriggerEnter(Collider other) {
        // The flag keeps a ball that passes through or bounces back in from scoring twice.
        if (other.tag == "BasketBall" && !hitFirstScoreArea) {
            hitFirstScoreArea = true;
            // Falls back to PlayerAroundTheWorld when there is no Player.
            if (player.GetComponent<Player>() != null) {
                player.GetComponent<Player>().Score();
            }
            else {
                player.GetComponent<PlayerAroundTheWorld>().Score();
            }
        }
    }

    // Called whenever the player takes the ball again
    public void ResetHitfirstScoreArea() {
        hitFirstScoreArea = false;
    }
}
