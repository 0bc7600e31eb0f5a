using UnityEngine;

/// <summary>
/// The script is attached to the minimap camera GameObject.
/// Allows the camera to follow the ball and zoom out a bit
/// for an overview of the ball in motion after the shot
/// </summary>
public class MiniCamFollow : MonoBehaviour {

    public GameObject objectToFollow;
    public GameObject rim;
    public GameObject actualRimUsed; 
    public GameObject player;
    private float miniCameraheight = 10f;
    public float playerCamOrthographicSize = 15f;

    void Start()
    {
        actualRimUsed = rim;
        ReAdjustFocus();
    }

    void Update () 
    {
        gameObject.transform.position = new Vector3(objectToFollow.transform.position.x, objectToFollow.transform.position.y + miniCameraheight, objectToFollow.transform.position.z);
    }

    public void ChangeMiniCameraToRim()
    {
        objectToFollow = actualRimUsed;
        ReAdjustFocus();
    }

    public void ResetMiniCamera()
    {
        objectToFollow = player;
        ReAdjustFocus();
    }

    public void SwitchToIndoorRim()
    {
        actualRimUsed = rim;
        ReAdjustFocus();
    }

    public void SwitchToOutdoorRim(GameObject outdoorRim)
    {
        actualRimUsed = outdoorRim;
        ReAdjustFocus();
    }



    /// <summary>
    /// Resets the focus of the mimimap camera.
    /// Handles cases of focusing on the player, indoor Rim, or outdoor Rim
    /// </summary>
    void ReAdjustFocus()
    {
        if (objectToFollow.tag == "Player")
        {
            gameObject.GetComponent<Camera> ().orthographicSize = playerCamOrthographicSize;
            miniCameraheight = 20f;
        }
        else
        {
            gameObject.GetComponent<Camera> ().orthographicSize = 3.03f;
            miniCameraheight = 10f;
        }
    }
}
