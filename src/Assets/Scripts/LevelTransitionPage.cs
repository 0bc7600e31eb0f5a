/*
 * Prepares a pre-level screen for the level named in levelToLoad and then loads that scene. Awake
 * picks label text from that name and from the stored language: for either Chinese setting it
 * gives two labels a font loaded from Resources and fills the position, target and go-button
 * texts, otherwise it fills mostly the English target text. Start then sets the background sprite
 * and the upper-cased level title. The scene is loaded either delay seconds after Update first
 * runs, or one second after GoLoadLevel plays the attached AudioSource and shows the loading text.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


/// <summary>
/// LevelTransitionPage is the script that loads up when after the user clicks on a level.
/// It sets up the page appropriate for the level they choose
/// It is also the script that loads the level.
/// </summary>
public class LevelTransitionPage : MonoBehaviour
{
    /// <summary>
    /// Sprite that Start places on the Image of UIbackgroundImage.
    /// </summary>
    public Sprite shooting_position_graphic;
    /// <summary>
    /// Seconds Update waits before LoadLevel runs on the automatic path; the default is 5.
    /// </summary>
    public float delay = 5F;
    /// <summary>
    /// Used twice: as the scene name passed to SceneManager.LoadScene, and as the key of both
    /// switches in Awake, where only an exact, case-sensitive match such as "Level 8" gets
    /// level-specific text and any other name falls to default.
    /// </summary>
    public string levelToLoad;
    public bool isLoadAuto = true;
    public GameObject UIbackgroundImage;
    public Text UILevelText;
    public Text UILevelClearText;
    public Text UIShootingPositionText;
    public Text UIGoButtonText;
    public GameObject UILoadingText;

    // Initialize the page with appropriate assets.
    void Awake()
    {
        // The language compared here is the value PlayerPrefManager holds, which
        // MenuPauseAndLoadLevel.Awake stores from Application.systemLanguage.
        if (PlayerPrefManager.GetLanguage() == "ChineseTraditional" || PlayerPrefManager.GetLanguage() == "ChineseSimplified")
        {
            // Resources.Load finds assets by name under a Resources folder and returns null if
            // none matches, so the labels would then get no font.
            var ChineseFont = (Font)Resources.Load("Roboto-Black");
            UIShootingPositionText.GetComponent<Text>().font = ChineseFont;
            UILevelClearText.GetComponent<Text>().font = ChineseFont;
            // In this branch only the numbered levels and default clear UIGoButtonText; Free Shot
            // and Around The World keep the button text set in the scene. Levels 1 to 3, 4 to 6, 7
            // to 9, 10 to 14 and 15 to 16 each share one target string, and default has its own.
            switch (levelToLoad)
            {
                case "Free Shot":
                    UIShootingPositionText.text = "你可在任何位置投籃";
                    UILevelClearText.text = "表現和訓練你的投籃技巧";
                    break;
                case "Around The World":
                    UIShootingPositionText.text = "圍繞鎖匙圈投球";
                    UILevelClearText.text = "目標: 以最少投籃次數完成所有指定入球";
                    break;
                case "Level 1":
                    UIGoButtonText.text = "";
                    UIShootingPositionText.text = "投籃位置";
                    UILevelClearText.text = "目標: 五投一中";
                    break;
                case "Level 2":
                    UIGoButtonText.text = "";
                    UIShootingPositionText.text = "投籃位置";
                    UILevelClearText.text = "目標: 五投一中";
                    break;
                case "Level 3":
                    UIGoButtonText.text = "";
                    UIShootingPositionText.text = "投籃位置";
                    UILevelClearText.text = "目標: 五投一中";
                    break;
                case "Level 4":
                    UIGoButtonText.text = "";
                    UIShootingPositionText.text = "投籃位置";
                    UILevelClearText.text = "目標: 五投二中";
                    break;
                case "Level 5":
                    UIGoButtonText.text = "";
                    UIShootingPositionText.text = "投籃位置";
                    UILevelClearText.text = "目標: 五投二中";
                    break;
                case "Level 6":
                    UIGoButtonText.text = "";
                    UIShootingPositionText.text = "投籃位置";
                    UILevelClearText.text = "目標: 五投二中";
                    break;
                case "Level 7":
                    UIGoButtonText.text = "";
                    UIShootingPositionText.text = "投籃位置";
                    UILevelClearText.text = "目標: 五投三中";
                    break;
                case "Level 8":
                    UIGoButtonText.text = "";
                    UIShootingPositionText.text = "投籃位置";
                    UILevelClearText.text = "目標: 五投三中";
                    break;
                case "Level 9":
                    UIGoButtonText.text = "";
                    UIShootingPositionText.text = "投籃位置";
                    UILevelClearText.text = "目標: 五投三中";
                    break;
                case "Level 10":
                    UIGoButtonText.text = "";
                    UIShootingPositionText.text = "投籃位置";
                    UILevelClearText.text = "目標: 五投四中";
                    break;
                case "Level 11":
                    UIGoButtonText.text = "";
                    UIShootingPositionText.text = "投籃位置";
                    UILevelClearText.text = "目標: 五投四中";
                    break;
                case "Level 12":
                    UIGoButtonText.text = "";
                    UIShootingPositionText.text = "投籃位置";
                    UILevelClearText.text = "目標: 五投四中";
                    break;
                case "Level 13":
                    UIGoButtonText.text = "";
                    UIShootingPositionText.text = "投籃位置";
                    UILevelClearText.text = "目標: 五投四中";
                    break;
                case "Level 14":
                    UIGoButtonText.text = "";
                    UIShootingPositionText.text = "投籃位置";
                    UILevelClearText.text = "目標: 五投四中";
                    break;
                case "Level 15":
                    UIGoButtonText.text = "";
                    UIShootingPositionText.text = "投籃位置";
                    UILevelClearText.text = "目標: 五投五中";
                    break;
                case "Level 16":
                    UIGoButtonText.text = "";
                    UIShootingPositionText.text = "投籃位置";
                    UILevelClearText.text = "目標: 五投五中";
                    break;
                default:
                    UIGoButtonText.text = "";
                    UIShootingPositionText.text = "投籃位置";
                    UILevelClearText.text = "目標: 五投....中";
                    break;

            }
        }
        else
        {
            // Only Around The World sets UIShootingPositionText here, so every other level keeps
            // the label text set in the scene. Targets step up by one goal out of five: Levels 1
            // to 3 need 1, 4 to 6 need 2, 7 to 9 need 3, 10 to 14 need 4, and 15, 16 and any
            // unmatched name need 5; for example "Level 8" shows "TARGET: 3 GOALS OUT OF 5 SHOTS".
            switch (levelToLoad)
            {
                case "Free Shot":
                    UILevelClearText.text = "SHOW OFF & TRAIN YOUR SHOOTING SKILLS";
                    break;

                case "Around The World":
                    UIShootingPositionText.text = "SHOOT AROUND THE KEY";
                    UILevelClearText.text = "TARGET: MAKE ALL THE SHOTS WITH LESS\nTRIALS AS POSSIBLE";
                    break;

                case "Level 1":
                    UILevelClearText.text = "TARGET: 1 GOAL OUT OF 5 SHOTS";
                    break;
                case "Level 2":
                    UILevelClearText.text = "TARGET: 1 GOAL OUT OF 5 SHOTS";
                    break;
                case "Level 3":
                    UILevelClearText.text = "TARGET: 1 GOAL OUT OF 5 SHOTS";
                    break;
                case "Level 4":
                    UILevelClearText.text = "TARGET: 2 GOALS OUT OF 5 SHOTS";
                    break;
                case "Level 5":
                    UILevelClearText.text = "TARGET: 2 GOALS OUT OF 5 SHOTS";
                    break;
                case "Level 6":
                    UILevelClearText.text = "TARGET: 2 GOALS OUT OF 5 SHOTS";
                    break;
                case "Level 7":
                    UILevelClearText.text = "TARGET: 3 GOALS OUT OF 5 SHOTS";
                    break;
                case "Level 8":
                    UILevelClearText.text = "TARGET: 3 GOALS OUT OF 5 SHOTS";
                    break;
                case "Level 9":
                    UILevelClearText.text = "TARGET: 3 GOALS OUT OF 5 SHOTS";
                    break;
                case "Level 10":
                    UILevelClearText.text = "TARGET: 4 GOALS OUT OF 5 SHOTS";
                    break;
                case "Level 11":
                    UILevelClearText.text = "TARGET: 4 GOALS OUT OF 5 SHOTS";
                    break;
                case "Level 12":
                    UILevelClearText.text = "TARGET: 4 GOALS OUT OF 5 SHOTS";
                    break;
                case "Level 13":
                    UILevelClearText.text = "TARGET: 4 GOALS OUT OF 5 SHOTS";
                    break;
                case "Level 14":
                    UILevelClearText.text = "TARGET: 4 GOALS OUT OF 5 SHOTS";
                    break;
                case "Level 15":
                    UILevelClearText.text = "TARGET: 5 GOALS OUT OF 5 SHOTS";
                    break;
                case "Level 16":
                    UILevelClearText.text = "TARGET: 5 GOALS OUT OF 5 SHOTS";
                    break;
                default:
                    UILevelClearText.text = "TARGET: 5 GOALS OUT OF 5 SHOTS";
                    break;

            }
        }
            
    }

    // Setup content
    void Start () 
    {
        // Start runs after Awake, so the title and background are set once the language-dependent
        // texts are already in place.
        UIbackgroundImage.GetComponent<Image>().sprite = shooting_position_graphic;
        // The title is the scene name in capitals, for example "Level 8" shows as "LEVEL 8".
        UILevelText.text = levelToLoad.ToUpper ();   
	}

    // Perform transition automatically
    void Update ()
    {
        // Invoke is called on every frame, so each frame queues another LoadLevel call delay
        // seconds ahead; the first of them fires delay seconds after the first frame, 5 seconds
        // with the default value.
        Invoke("LoadLevel", delay);
    }

    // This is called when loading begins
    void LoadLevel()
    {
        // Loads the scene by name, replacing the current scene, so this page and its pending
        // invokes go with it.
        SceneManager.LoadScene(levelToLoad);
    }
    
    // This is called after user clicks the "GO" button
    public void GoLoadLevel()
    {
        // Needs an AudioSource on this same GameObject; the sound starts here and plays during the
        // one-second wait before loading.
        gameObject.GetComponent<AudioSource>().Play();
        UILoadingText.SetActive (true);
        // The one-second delay leaves time for the click sound and the loading text to appear
        // before the scene changes.
        Invoke("LoadLevel", 1);
    }
}
