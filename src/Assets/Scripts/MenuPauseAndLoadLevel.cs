using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// This script is a screen that sets system language
/// There is a chance that Unity will crash if system language is somehow not set in time
/// We will default to english if unable to set system language
/// </summary>
public class MenuPauseAndLoadLevel : MonoBehaviour {

    public float delay = 2F;
    public string levelToLoad;
    public Text UILoading_text;
    public bool TestingAllLevel = false;

    /// <summary>
    /// In awake, we try to set system language
    /// There are async code (such as loading from cache) that resets system language
    /// This should set system language before any of those can run
    /// </summary>

    void Awake()
    {
        string sl = Application.systemLanguage.ToString();

        if (sl != null) {
            Fabric.Answers.Answers.LogCustom (sl);
            PlayerPrefManager.SetLanguage (sl);
        } else {
            PlayerPrefManager.SetLanguage ("None");
            Fabric.Answers.Answers.LogCustom("Unknown");
        }

        // Cheat codes to unlock everything. 
        if (TestingAllLevel) {
            PlayerPrefManager.UnlockAllLevel ();
        }
    }

    // Using fonts based on language also need this
    void Start () 
    {
        if (PlayerPrefManager.GetLanguage() == "ChineseTraditional" || PlayerPrefManager.GetLanguage() == "ChineseSimplified")
        {
            var ChineseFont = (Font)Resources.Load("Roboto-Black");
            UILoading_text.GetComponent<Text>().font = ChineseFont;
            UILoading_text.text = "載入中...";
        }
    }

    // Load menu after awake
	void Update () 
	{
        Invoke("LoadLevel", delay);
	}


    void LoadLevel()
    {
        SceneManager.LoadScene(levelToLoad);
    }
}
