using UnityEngine;

public class PlayerColliderWithBasketBall : MonoBehaviour {
    public GameObject player;
    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }
    /// <summary>
    /// Catching the ball while shots remain starts the next shot at once. The player object must
    /// have a Player.
    /// </summary>
    private void OnTriggerEnter(Collider other) {
        if (other.tag == "BasketBall" && player.GetComponent<Player>().gameController.shootNumLeft > 0) {
            player.GetComponent<Player>().holdingBall = true;
            player.GetComponent<Player>().ResetWhenPickingBall();
        }
    }
}
