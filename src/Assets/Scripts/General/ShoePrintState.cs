using UnityEngine;

/// <summary>
/// ShoePrintState is on the player's shoe print object.
/// Its animator shows the prints while the player walks.
/// </summary>
public class ShoePrintState : MonoBehaviour {

    /// <summary>
    /// Called every frame by the player; sets the animator's walking flag.
    /// </summary>
    public void Walk() {
        GetComponent<Animator>().SetBool("walking", true);
    }

    public void Stop() {
        GetComponent<Animator>().SetBool("walking", false);
    }
}
