/*
 * Controls an around-the-world shooting mode: Awake builds one flat list of 11 shot positions,
 * finds the pause objects, hides them and applies the saved sound and language settings. Start
 * shows the title and remaining-shot icons. During play, other components call BallShoot, GameOver
 * and LevelClear, and UI buttons drive sound, pause, restart and menu navigation. Time.timeScale
 * serves as the pause flag, and isGameOverStatus blocks further pause toggling once set.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using System;
using UnityEngine.UI;
using Fabric.Answers;

public class GameControllerAroundTheWorld : MonoBehaviour
{
    public PlayerAroundTheWorld player;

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
    public AudioClip buttonClickSound;
    public AudioClip whistleBlow;

    public float resetTimer = 6f;

    /// <summary>
    /// Eleven positions at height 8.33, running along z = 23.5 from x = -5.7 to -41.3, through
    /// (-42.3, 0) and back along z = -23.5 to x = -5.7.
    /// </summary>
    public ArrayList AroundTheWorldPositionSets;

    public ArrayList LevelPositionSetIndividual;

    public string GameOverText = "GAME OVER";
    public string FreeShotText = "999 Shot!";
    public string VictoryText = "LEVEL CLEARED";

    public bool SoundOn = false;
    public bool isGameOverStatus = false;
    public bool isGameVictoryStatus = false;
    GameObject[] pauseObjects;

    void Awake()
    {
        AroundTheWorldPositionSets = new ArrayList();

        AroundTheWorldPositionSets.Add(new Vector3(-5.7f, 8.33f, 23.5f));
        AroundTheWorldPositionSets.Add(new Vector3(-13.5f, 8.33f, 23.5f));
        AroundTheWorldPositionSets.Add(new Vector3(-22.5f, 8.33f, 23.5f));
        AroundTheWorldPositionSets.Add(new Vector3(-29.8f, 8.33f, 23.5f));
        AroundTheWorldPositionSets.Add(new Vector3(-41.3f, 8.33f, 23.5f));
        AroundTheWorldPositionSets.Add(new Vector3(-42.3f, 8.33f, 0));
        AroundTheWorldPositionSets.Add(new Vector3(-41.3f, 8.33f, -23.5f));
        AroundTheWorldPositionSets.Add(new Vector3(-29.8f, 8.33f, -23.5f));
        AroundTheWorldPositionSets.Add(new Vector3(-22.5f, 8.33f, -23.5f));
        AroundTheWorldPositionSets.Add(new Vector3(-13.5f, 8.33f, -23.5f));
        AroundTheWorldPositionSets.Add(new Vector3(-5.7f, 8.33f, -23.5f));

        // Must run while the tagged objects are still active, because the search skips inactive
        // objects; hidePaused then deactivates them.
        pauseObjects = GameObject.FindGameObjectsWithTag("ShowOnPause");

        hidePaused();
        CheckSound ();

        if (PlayerPrefManager.GetLanguage () == "ChineseTraditional" ||
            PlayerPrefManager.GetLanguage () == "ChineseSimplified") {

            GameOverText = "未能達標";
            VictoryText = "鎖匙圈遊戲完成";

        }
    }

    /// <summary>
    /// The new choice is saved as "ON" or "OFF"; CheckSound treats anything other than "ON" as off.
    /// </summary>
    public void TurnSound(){
        PlayButtonSound ();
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
        currentLevel = SceneManager.GetActiveScene().name;
        string upperLevel = currentLevel.ToUpper();

        // Unlike the level title, the Chinese title here ignores the scene name and always shows
        // the fixed localized text, using the Resources font at size 22.
        if (PlayerPrefManager.GetLanguage () == "ChineseTraditional" ||
            PlayerPrefManager.GetLanguage () == "ChineseSimplified") {

            Font myFont = (Font)Resources.Load ("Roboto-Black");

            UILevel.GetComponent<Text> ().font = myFont;
            UILevel.GetComponent<Text> ().fontSize = 22;
            UILevel.text = "鎖匙圈遊戲";
            UILevelShadow.GetComponent<Text> ().font = myFont;
            UILevelShadow.GetComponent<Text> ().fontSize = 22;
            UILevelShadow.text = "鎖匙圈遊戲";

        } else {

            UILevel.text = upperLevel;
            UILevelShadow.text = upperLevel;

        }

        // Shots reset to startShootNum, and the first that many icons are shown.
        shootNumLeft = startShootNum;
        RefreshGUI ();

        PlayerPrefManager.UnlockLevel ();

        Answers.LogLevelStart (currentLevel, null);
    }


    void RefreshGUI()
    {
        for (int i = 0; i < UIExtraShoots.Length; i++) {
            // With five icons and three shots left, icons 0 to 2 stay on and 3 to 4 are turned
            // off; a negative count hides them all.
            if (i < shootNumLeft) {
                UIExtraShoots [i].SetActive (true);
            } else {
                UIExtraShoots [i].SetActive (false);

            }

        }
    }

    public void BallShoot()
    {
        // The counter is not clamped and may drop below zero.
        shootNumLeft = shootNumLeft - 1;
        if (currentLevel != "Free Shot") {
            RefreshGUI ();
        }
    }

    public void LevelClear()
    {
        DestoryAd ();

        SceneManager.LoadScene (VictoryLevel);
    }

    public void GameOver()
    {
        showGameOverState();

    }

    public void GameVictory()
    {
        isGameVictoryStatus = true;

    }

    public void ResumeGame(){
        PlayButtonSound ();
        Time.timeScale = 1;
        hidePaused ();
    }

    public void RestartCurrentLevel(){
        DestoryAd ();
        // Time.timeScale persists across scene loads, so it is set back to 1 before reloading.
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
        clockObject.GetComponent<TextMesh> ().text = DateTime.Now.ToString ("hh:mm");


        // Escape toggles pause only before game over; Update keeps running at timeScale 0, so a
        // second press resumes.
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
        PlayButtonSound ();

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
        foreach (GameObject g in pauseObjects) {
            g.SetActive (true);
            player.canShoot = false;
        }
    }

    public void hidePaused()
    {
        foreach (GameObject g in pauseObjects) {
            g.SetActive (false);
            // Shooting comes back only when the player holds a ball.
            player.canShoot = player.holdingBall;
        }
    }

    public void showGameOverState()
    {
        foreach (GameObject g in pauseObjects) {
            // The "Resume" and "Sound button" objects stay hidden on game over, so only the other
            // panel items can be used.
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
        // Requires an AdvertismentMenu component on the same GameObject.
        gameObject.GetComponent<AdvertismentMenu> ().DestoryAd ();
    }

    void PlayButtonSound(){
        gameObject.GetComponent<AudioSource> ().PlayOneShot (buttonClickSound);
    }
}
