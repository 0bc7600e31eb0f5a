using UnityEngine;

/// <summary>
/// Switches object to follow from entering the trigger
/// </summary>
public class MiniCamTrigger : MonoBehaviour {

    public GameObject miniCamera;
    public GameObject outdoorRim;
    public bool isIndoor = true;    // determines style of Rim to focus on.

	void OnTriggerEnter(Collider otherCollider)
    {
        if(otherCollider.gameObject.tag == "Player")
        {
            if (isIndoor)
            {
                miniCamera.GetComponent<MiniCamFollow>().SwitchToOutdoorRim(outdoorRim);
                isIndoor = false;
            }
            else
            {
                miniCamera.GetComponent<MiniCamFollow>().SwitchToIndoorRim();
                isIndoor = true;
            }
        }
    }
}
