/*
 * Runs one basketball shooting level: on scene load it builds the per-level shot positions, finds
 * the pause-menu objects, applies the saved sound and language settings and shows the level title
 * and remaining-shot icons. During play, other components call BallShoot, GameOver, GameVictory
 * and LevelClear, while UI buttons call TurnSound, GoPause, ResumeGame, RestartCurrentLevel and
 * GoMainMenu. Pausing is tracked only through Time.timeScale, and isGameOverStatus, once set,
 * stops Escape and GoPause from toggling it. The controller also flips the player's canShoot flag
 * whenever the pause or game-over panels appear or disappear.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using System;
using UnityEngine.UI;
using Fabric.Answers;

public class GameController : MonoBehaviour
{
    public Player player;

    public string currentLevel;
    public Text UILevel;
    public Text UILevelShadow;
    public GameObject[] UIExtraShoots;
    public Text UISoundText;
    public GameObject clockObject;

    public int startShootNum;
    public int shootNumLeft;

    public string GameOverLevel;
    public string VictoryLevel;

    public AudioClip gameOverSound;
    public AudioClip levelClearSound;
    public AudioClip whistleBlow;
    public AudioClip buttonClickSound;

    public float resetTimer = 6f;

    /// <summary>
    /// Holds 16 inner ArrayLists of five Vector3 positions each, filled in Awake; index 0 belongs
    /// to level 1, and every position has a height of 8.33.
    /// </summary>
    public ArrayList LevelPositionSets;
    public ArrayList LevelPositionSetIndividual;

    public string GameOverText = "GAME OVER";
    public string FreeShotText = "999 Shot!";
    public string VictoryText = "LEVEL CLEARED";

    /// <summary>
    /// Mirrors the stored sound preference; CheckSound sets it and TurnSound flips it, and both
    /// also set AudioListener.pause to match.
    /// </summary>
    public bool SoundOn = false;
    /// <summary>
    /// Set by showGameOverState; while true, both Escape in Update and GoPause ignore pause
    /// toggling.
    /// </summary>
    public bool isGameOverStatus = false;
    public bool isGameVictoryStatus = false;
    /// <summary>
    /// Every object tagged ShowOnPause, captured once in Awake and reused by the show and hide
    /// methods.
    /// </summary>
    GameObject[] pauseObjects;

    void Awake()
    {
        LevelPositionSets = new ArrayList();

        ArrayList level1Set = new ArrayList();
        level1Set.Add(new Vector3(-41.51f, 8.33f, 0f));
        level1Set.Add(new Vector3(-34.17f, 8.33f, 0f));
        level1Set.Add(new Vector3(-28.32f, 8.33f, 0f));
        level1Set.Add(new Vector3(-20.59f, 8.33f, 0f));
        level1Set.Add(new Vector3(-14.25f, 8.33f, 0f));

        ArrayList level2Set = new ArrayList();
        level2Set.Add(new Vector3(-28.52f, 8.33f, 0));
        level2Set.Add(new Vector3(-26.58f, 8.33f, 22.57f));
        level2Set.Add(new Vector3(-34.5f, 8.33f, 22.57f));
        level2Set.Add(new Vector3(-26.58f, 8.33f, -22.57f));
        level2Set.Add(new Vector3(-34.5f, 8.33f, -22.57f));

        ArrayList level3Set = new ArrayList();
        level3Set.Add(new Vector3(-33.95f, 8.33f, 0f));
        level3Set.Add(new Vector3(-41.68f, 8.33f, 0));
        level3Set.Add(new Vector3(-34.3f, 8.33f, 22.46f));
        level3Set.Add(new Vector3(-34.3f, 8.33f, -22.46f));
        level3Set.Add(new Vector3(-56.37f, 8.33f, 0f));

        ArrayList level4Set = new ArrayList();
        level4Set.Add(new Vector3(-41.68f, 8.33f, 0));
        level4Set.Add(new Vector3(-48.49f, 8.33f, 0));
        level4Set.Add(new Vector3(-57.25f, 8.33f, 0));
        level4Set.Add(new Vector3(-66.4f, 8.33f, 0));
        level4Set.Add(new Vector3(-66.4f, 8.33f, 0));

        ArrayList level5Set = new ArrayList();
        level5Set.Add(new Vector3(-41.68f, 8.33f, 0));
        level5Set.Add(new Vector3(-41.68f, 8.33f, 0));
        level5Set.Add(new Vector3(-47.6f, 8.33f, 0f));
        level5Set.Add(new Vector3(-66.4f, 8.33f, 0));
        level5Set.Add(new Vector3(-66.4f, 8.33f, 0));

        ArrayList level6Set = new ArrayList();
        level6Set.Add(new Vector3(-41.68f, 8.33f, 0));
        level6Set.Add(new Vector3(-66.4f, 8.33f, 0));
        level6Set.Add(new Vector3(-62.6f, 8.33f, 21.4f));
        level6Set.Add(new Vector3(-62.64f, 8.33f, -21.4f));
        level6Set.Add(new Vector3(-34.7f, 8.33f, 54.4f));

        ArrayList level7Set = new ArrayList();
        level7Set.Add(new Vector3(-41.68f, 8.33f, 18.2f));
        level7Set.Add(new Vector3(-41.68f, 8.33f, -18.2f));
        level7Set.Add(new Vector3(-41.68f, 8.33f, -49.8f));
        level7Set.Add(new Vector3(-41.68f, 8.33f, 49.8f));
        level7Set.Add(new Vector3(-66.4f, 8.33f, 0f));

        ArrayList level8Set = new ArrayList();
        level8Set.Add(new Vector3(-41.68f, 8.33f, 0f));
        level8Set.Add(new Vector3(-4.7f, 8.33f, 22.6f));
        level8Set.Add(new Vector3(-4.7f, 8.33f, -22.06f));
        level8Set.Add(new Vector3(-54.3f, 8.33f, 36.6f));
        level8Set.Add(new Vector3(-54.3f, 8.33f, -36.6f));

        ArrayList level9Set = new ArrayList();
        level9Set.Add(new Vector3(-79.9f, 8.33f, 0f));
        level9Set.Add(new Vector3(-4.7f, 8.33f, 38.4f));
        level9Set.Add(new Vector3(-4.7f, 8.33f, -38.4f));
        level9Set.Add(new Vector3(-53.8f, 8.33f, 38.4f));
        level9Set.Add(new Vector3(-53.8f, 8.33f, -38.4f));

        ArrayList level10Set = new ArrayList();
        level10Set.Add(new Vector3(-41.68f, 8.33f, 0f));
        level10Set.Add(new Vector3(-4.7f, 8.33f, 58.6f));
        level10Set.Add(new Vector3(-4.7f, 8.33f, -58.6f));
        level10Set.Add(new Vector3(-53.8f, 8.33f, 38.4f));
        level10Set.Add(new Vector3(-53.8f, 8.33f, -38.4f));

        ArrayList level11Set = new ArrayList();
        level11Set.Add(new Vector3(-41.68f, 8.33f, 0));
        level11Set.Add(new Vector3(-56.9f, 8.33f, 0));
        level11Set.Add(new Vector3(-66.8f, 8.33f, 0));
        level11Set.Add(new Vector3(-98.6f, 8.33f, 0f));
        level11Set.Add(new Vector3(-98.6f, 8.33f, 0f));

        ArrayList level12Set = new ArrayList();
        level12Set.Add(new Vector3(-41.68f, 8.33f, 0));
        level12Set.Add(new Vector3(-63.8f, 8.33f, 22f));
        level12Set.Add(new Vector3(-63.8f, 8.33f, -22f));
        level12Set.Add(new Vector3(-98.6f, 8.33f, 0f));
        level12Set.Add(new Vector3(-98.6f, 8.33f, 0f));

        ArrayList level13Set = new ArrayList();
        level13Set.Add(new Vector3(-41.68f, 8.33f, 0));
        level13Set.Add(new Vector3(-66.8f, 8.33f, 0f));
        level13Set.Add(new Vector3(-98.6f, 8.33f, 0f));
        level13Set.Add(new Vector3(-98.6f, 8.33f, 0f));
        level13Set.Add(new Vector3(-109.1f, 8.33f, 0f));

        ArrayList level14Set = new ArrayList();
        level14Set.Add(new Vector3(-28.52f, 8.33f, 0));
        level14Set.Add(new Vector3(-41.68f, 8.33f, 0));
        level14Set.Add(new Vector3(-66.8f, 8.33f, 0f));
        level14Set.Add(new Vector3(-109.1f, 8.33f, 0f));
        level14Set.Add(new Vector3(-127.3f, 8.33f, 0f));

        ArrayList level15Set = new ArrayList();
        level15Set.Add(new Vector3(-66.8f, 8.33f, 0f));
        level15Set.Add(new Vector3(-103f, 8.33f, 57f));
        level15Set.Add(new Vector3(-103f, 8.33f, -57f));
        level15Set.Add(new Vector3(-109.1f, 8.33f, 0f));
        level15Set.Add(new Vector3(-127.3f, 8.33f, 0f));

        ArrayList level16Set = new ArrayList();
        level16Set.Add(new Vector3(-109.1f, 8.33f, 0f));
        level16Set.Add(new Vector3(-103f, 8.33f, 57f));
        level16Set.Add(new Vector3(-103f, 8.33f, -57f));
        level16Set.Add(new Vector3(-152.9f, 8.33f, -16f));
        level16Set.Add(new Vector3(-152.9f, 8.33f, 16f));

        // The add order fixes the list index, so level N's set sits at index N-1; some sets repeat
        // a position, such as the last two entries of the level 4 set.
        LevelPositionSets.Add(level1Set);
        LevelPositionSets.Add(level2Set);
        LevelPositionSets.Add(level3Set);
        LevelPositionSets.Add(level4Set);
        LevelPositionSets.Add(level5Set);
        LevelPositionSets.Add(level6Set);
        LevelPositionSets.Add(level7Set);
        LevelPositionSets.Add(level8Set);
        LevelPositionSets.Add(level9Set);
        LevelPositionSets.Add(level10Set);
        LevelPositionSets.Add(level11Set);
        LevelPositionSets.Add(level12Set);
        LevelPositionSets.Add(level13Set);
        LevelPositionSets.Add(level14Set);
        LevelPositionSets.Add(level15Set);
        LevelPositionSets.Add(level16Set);

        // FindGameObjectsWithTag only returns active objects, so the lookup must come before
        // hidePaused deactivates them; the array keeps the references for later activation.
        pauseObjects = GameObject.FindGameObjectsWithTag("ShowOnPause");

        // Starts unpaused with the panel hidden; this also reads player, so the player reference
        // must already be assigned when Awake runs.
        hidePaused();
        CheckSound ();

        // Only the game-over and victory strings are swapped here; the Free Shot title is
        // localized separately in Start.
        if (PlayerPrefManager.GetLanguage () == "ChineseTraditional" ||
           PlayerPrefManager.GetLanguage () == "ChineseSimplified") {

            GameOverText = "未能達標";
            VictoryText = "目標完成";

        }


    }

    /// <summary>
    /// The click plays first, then the state flips; the new choice is saved as "ON" or "OFF" so
    /// CheckSound restores it in the next scene.
    /// </summary>
    public void TurnSound(){
        PlayClickSound ();
        if (SoundOn) {
            AudioListener.pause = true;
            UISoundText.text = "×";
            PlayerPrefManager.SetSound ("OFF");
            SoundOn = false;
        } else {
            AudioListener.pause = false;
            UISoundText.text = string.Empty;
            PlayerPrefManager.SetSound ("ON");
            SoundOn = true;
        }
    }

    /// <summary>
    /// Any stored value other than exactly "ON" counts as sound off.
    /// </summary>
    public void CheckSound(){
        if (PlayerPrefManager.GetSound () == "ON") {
            UISoundText.text = string.Empty;
            AudioListener.pause = false;
            SoundOn = true;
        } else {
            UISoundText.text = "×";
            AudioListener.pause = true;
            SoundOn = false;
        }
    }


    void Start()
    {
        // The scene name serves as the level label and as the analytics level name.
        currentLevel = SceneManager.GetActiveScene().name;
        string upperLevel = currentLevel.ToUpper();


        // Scenes other than "Free Shot" show their name in upper case, so a scene called "Level 3"
        // displays "LEVEL 3".
        if (currentLevel != "Free Shot") {
            UILevel.text = upperLevel;
            UILevelShadow.text = upperLevel;

        } else if (PlayerPrefManager.GetLanguage () == "ChineseTraditional" ||
                   PlayerPrefManager.GetLanguage () == "ChineseSimplified") {

            // Both labels get the font loaded from Resources at size 22 before the localized Free
            // Shot title is set.
            Font myFont = (Font)Resources.Load ("Roboto-Black");

            UILevel.GetComponent<Text> ().font = myFont;
            UILevel.GetComponent<Text> ().fontSize = 22;
            UILevel.text = "自由投籃";
            UILevelShadow.GetComponent<Text> ().font = myFont;
            UILevelShadow.GetComponent<Text> ().fontSize = 22;
            UILevelShadow.text = "自由投籃";

        } else {

            UILevel.text = upperLevel;
            UILevelShadow.text = upperLevel;

        }

        // Each load starts from the inspector's startShootNum.
        shootNumLeft = startShootNum;
        RefreshGUI ();

        // Runs on every level start, including restarts of the same scene.
        PlayerPrefManager.UnlockLevel ();

        Answers.LogLevelStart (currentLevel, null);
    }


    /// <summary>
    /// Shows the first shootNumLeft icons and hides the rest; with five icons and shootNumLeft 3,
    /// indices 0 to 2 are shown and 3 to 4 hidden, and zero or a negative count hides all of them.
    /// </summary>
    void RefreshGUI()
    {
        for (int i = 0; i < UIExtraShoots.Length; i++) {
            if (i < shootNumLeft) {
                UIExtraShoots [i].SetActive (true);
            } else {
                UIExtraShoots [i].SetActive (false);
                    
            }

        }
    }

    public void BallShoot()
    {
        // No lower bound is applied, so the count can go below zero; in "Free Shot" the icons are
        // not refreshed and stay as Start left them.
        shootNumLeft = shootNumLeft - 1;
        if (currentLevel != "Free Shot") {
            RefreshGUI ();
        }
    }

    public void LevelClear()
    {
        // The ad is destroyed before the victory scene replaces this one.
        DestoryAd ();

        SceneManager.LoadScene (VictoryLevel);
    }

    public void GameOver()
    {
        showGameOverState();

    }

    public void GameVictory()
    {
        // Only records the flag; no logic in this class reads it.
        isGameVictoryStatus = true;

    }

    public void ResumeGame(){
        PlayClickSound ();
        Time.timeScale = 1;
        hidePaused ();
    }

    public void RestartCurrentLevel(){
        DestoryAd ();
        // Time.timeScale is static and outlives scene loads, so it is reset to 1 before loading;
        // otherwise a restart from the pause menu would open frozen.
        Time.timeScale = 1;
        hidePaused ();
        player.SetAllControlAppear ();
        SceneManager.LoadScene (SceneManager.GetActiveScene().name);
    }

    public void GoMainMenu(){
        DestoryAd ();
        Time.timeScale = 1;
        hidePaused ();
        player.SetAllControlAppear ();
        SceneManager.LoadScene ("MainMenu");
        DestoryAd ();
    }

    void Update()
    {
        // "hh" gives a 12-hour clock, so 15:07 shows as "03:07".
        clockObject.GetComponent<TextMesh> ().text = DateTime.Now.ToString ("hh:mm");


        // Update still runs while timeScale is 0, which lets Escape unpause as well as pause.
        if (Input.GetKeyDown (KeyCode.Escape) && !isGameOverStatus) {

            if(Time.timeScale>0){
                 showPaused ();
                Time.timeScale = 0;
            }else{
                Time.timeScale = 1;
                hidePaused();
            }
        }

    }

    public void GoPause(){
        PlayClickSound ();

        if (!isGameOverStatus) {

            if (Time.timeScale > 0) {
            showPaused ();
                Time.timeScale = 0;
            } else {
                Time.timeScale = 1;
                hidePaused();
            }
        }
    }


    public void showPaused()
    {
        // canShoot is set inside the loop, so with no tagged objects the player's shooting state
        // is left untouched.
        foreach (GameObject g in pauseObjects) {
            g.SetActive (true);
            player.canShoot = false;
        }
    }

    public void hidePaused()
    {
        foreach (GameObject g in pauseObjects) {
            g.SetActive (false);
            // Restores shooting only if the player is holding a ball, so closing the menu never
            // enables a shot without one.
            player.canShoot = player.holdingBall;
        }
    }

    public void showGameOverState()
    {
        foreach (GameObject g in pauseObjects) {
            // Opens the pause panel without its "Resume" and "Sound button" objects; the game-over
            // flag is set only when at least one other tagged object exists.
            if (g.name != "Resume" && g.name != "Sound button") {
                g.SetActive (true);
                player.canShoot = false;
                isGameOverStatus = true;
            }
        }
    }

    public void BlowWhistle(){
        GetComponent<AudioSource>().PlayOneShot(whistleBlow);
    }

    void DestoryAd(){
        // Needs an AdvertismentMenu component on this same GameObject.
        gameObject.GetComponent<AdvertismentMenu> ().DestoryAd ();
    }

    void PlayClickSound(){
        gameObject.GetComponent<AudioSource> ().PlayOneShot (buttonClickSound);
    }

}
