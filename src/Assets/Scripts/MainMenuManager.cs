using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// MainMenuManager is the main script in the menu scene.
/// It controls most button functions and populates their text.
/// </summary>
public class MainMenuManager : MonoBehaviour {

    // Panels
    public GameObject _MainMenu;
    public GameObject _LevelsMenu;
    public GameObject _AboutMenu;
    public GameObject _ExitMenu;

    public GameObject MainCamera;

    // buttons first highlighted when going to a specific menu
    public GameObject MenuDefaultButton;
    public GameObject AboutDefaultButton;
    public GameObject LevelSelectDefaultButton;
    public GameObject QuitButton;

    public AudioClip clickSound;

    // Sound
    private bool SoundOn;
    public Text UISoundText;

    /// <summary>
    /// Level buttons are populated based on Levels array below
    /// It employs PlayerPrefManager to lock buttons based on player's record
    /// </summary>

    public GameObject[] LevelButtonPrefabs;
    public GameObject LevelsPanel;
    public string[] LevelNames;


    // Title
    private string _mainTitle;
    public Text titleText;

    public Text UIFreeShot_Button_text;
    public Text UIStartGame_Button_text;
    public Text UILevelSelect_Button_text;
    public Text UIAbout_Button_text;
    public Text UIAround_The_World_text;
    public Text UIQuitGame_Button_text;
    public Text UIQuitGame_text;
    public Text UIYes_text;
    public Text UINo_text;
    public Text UIInstruction_text;
    public Text UIAbout_Menu_text;
    public Text UILevelSelect_Menu_text;

    public Text UIControlAboutText;
    public Font ChineseFont;

    public string LeavingPageToLoad = "Leaving"; 


    // Title of menu changes as each submenu opens

    void Awake()
    {
        // Unloads assets nothing references anymore, such as leftovers from the scene that led
        // back to the menu.
        Resources.UnloadUnusedAssets ();

        _mainTitle = "MAIN MENU";
        // The levels panel is switched on here so its buttons can be built. ShowMenu("MainMenu")
        // runs afterwards and hides it again, so this call has to come first.
        setLevelSelect ();
        displayQuitWhenAppropriate ();
        ShowMenu ("MainMenu");
        CheckSound ();
        // Both Chinese settings share one font and the same strings, so the comparison must match
        // the saved language names exactly.
        if (PlayerPrefManager.GetLanguage() == "ChineseTraditional" || PlayerPrefManager.GetLanguage() == "ChineseSimplified")
        {
            UIFreeShot_Button_text.GetComponent<Text>().font = ChineseFont;
            UIFreeShot_Button_text.text = "自由投籃";
            UIStartGame_Button_text.GetComponent<Text>().font = ChineseFont;
            UIStartGame_Button_text.text = "挑戰賽開始";
            UILevelSelect_Button_text.GetComponent<Text>().font = ChineseFont;
            UILevelSelect_Button_text.text = "選擇挑戰\n等級";
            UIAbout_Button_text.GetComponent<Text>().font = ChineseFont;
            UIAbout_Button_text.text = "關於";
            UIAround_The_World_text.GetComponent<Text>().font = ChineseFont;
            UIAround_The_World_text.text = "鎖匙圈\n遊戲";
            UIQuitGame_Button_text.GetComponent<Text>().font = ChineseFont;
            UIQuitGame_Button_text.text = "離開遊戲";
            UIQuitGame_text.GetComponent<Text>().font = ChineseFont;
            // The question text needs its own size in Chinese; the other labels keep their
            // inspector size.
            UIQuitGame_text.GetComponent<Text>().fontSize = 60;
            UIQuitGame_text.text = "離開遊戲?";
            UIYes_text.GetComponent<Text>().font = ChineseFont;
            UIYes_text.text = "是";
            UINo_text.GetComponent<Text>().font = ChineseFont;
            UINo_text.text = "否";
        }
    }


    // This function set the level buttons
    // Then locks or unlocks them based on player's record
    void setLevelSelect()
    {
        // Open levels panel once
        _LevelsMenu.SetActive (true);

        // Level transition page sets the graphics after "destroy and spawn map page"
        string[] transitionPageLevelNames = {
            "TransitionPageLevel1",
            "TransitionPageLevel2",
            "TransitionPageLevel3",
            "TransitionPageLevel4",
            "TransitionPageLevel5",
            "TransitionPageLevel6",
            "TransitionPageLevel7",
            "TransitionPageLevel8",
            "TransitionPageLevel9",
            "TransitionPageLevel10",
            "TransitionPageLevel11",
            "TransitionPageLevel12",
            "TransitionPageLevel13",
            "TransitionPageLevel14",
            "TransitionPageLevel15",
            "TransitionPageLevel16"
        };

        // Populate level buttons
        for (int i=0; i<LevelNames.Length; i++) {
            
            // Scope closure issue
            string transitionPageName = transitionPageLevelNames[i];
            // Display appropriate text on the screen
            string buttonName = LevelNames[i];

            // Instantiate button
            GameObject button = Instantiate(LevelButtonPrefabs[i], Vector3.zero, Quaternion.identity) as GameObject;
            // Index i also reads transitionPageLevelNames and LevelButtonPrefabs. LevelNames must
            // therefore hold at most 16 entries and no more than there are prefabs.
            button.name = buttonName + " Button";
            // Passing false makes the button take the panel's local layout instead of keeping its
            // world position at the origin.
            button.transform.SetParent(LevelsPanel.transform, false);
            Button levelButton = button.GetComponent<Button>();
            levelButton.onClick.RemoveAllListeners();
            levelButton.onClick.AddListener(() =>
                {
                    // The lambda captures this per-iteration copy, not i. The loop variable is
                    // shared across iterations, so capturing i would give every button the final
                    // index, which is one past the end.
                    loadLevel(transitionPageName);
                }              
                );
            Text t = button.GetComponentInChildren<Text>();
            t.text = buttonName;

            // Level unlocked or not
            if (PlayerPrefManager.LevelIsUnlocked(buttonName))
            {
                levelButton.interactable = true;
            }
            else
            {
                levelButton.interactable = false;
            }

        }
    }
    /// <summary>
    /// Wrapper method around setting the QuitButton.
    /// In case we want to triple tap it to quit to get around parental control
    /// </summary>
    void displayQuitWhenAppropriate()
    {
        QuitButton.SetActive (true);
    }

    // Called whenever a main OR submenu loads
    public void ShowMenu(string name)
    {
        // Every panel and the quit button is hidden first, so exactly one panel shows afterwards.
        // An unknown name leaves everything hidden.
        _MainMenu.SetActive (false);
        QuitButton.SetActive (false);
        _AboutMenu.SetActive (false);
        _LevelsMenu.SetActive (false);
        _ExitMenu.SetActive (false);

        switch (name)
        {
            // back home
            case "MainMenu":
                _MainMenu.SetActive (true);
                // The quit button is only shown again on the main menu; every other panel keeps it
                // hidden.
                displayQuitWhenAppropriate ();
                // Gives keyboard and controller navigation a starting button.
                EventSystem.current.SetSelectedGameObject(MenuDefaultButton);
                titleText.text = _mainTitle;
            break;

            // Show level select menu
            case "LevelSelect":
                _LevelsMenu.SetActive (true);
                EventSystem.current.SetSelectedGameObject(LevelSelectDefaultButton);

                if (PlayerPrefManager.GetLanguage() == "ChineseTraditional" || PlayerPrefManager.GetLanguage() == "ChineseSimplified")
                {
                    // These font and size changes stay on titleText after this panel closes; the
                    // main menu case only resets its text.
                    titleText.GetComponent<Text>().font = ChineseFont;
                    titleText.GetComponent<Text>().fontSize = 55;
                    titleText.text = "選擇等級";
                    UILevelSelect_Menu_text.GetComponent<Text>().font = ChineseFont;
                    UILevelSelect_Menu_text.text = "主目錄";
                }
                else
                {
                    titleText.text = "LEVEL SELECT";
                }

            break;

            // About Menu
            case "About":
                _AboutMenu.SetActive (true);
                EventSystem.current.SetSelectedGameObject(AboutDefaultButton);

                if (PlayerPrefManager.GetLanguage() == "ChineseTraditional" || PlayerPrefManager.GetLanguage() == "ChineseSimplified") {
                    titleText.GetComponent<Text>().font = ChineseFont;
                    titleText.GetComponent<Text>().fontSize = 55;
                    titleText.text = "關於";
                    UIInstruction_text.GetComponent<Text>().font = ChineseFont;
                    UIInstruction_text.GetComponent<Text>().fontSize = 30;
                    UIInstruction_text.text = "自由投籃: 你可在室內和室外籃球場的任何地方投球\n\n" +
                    " 挑戰賽: 共十六個難度等級的挑戰賽，每關設定不同投球位置和目標\n" +
                    "你要完成每關目標才可升級，每關最佳入球比率會被記錄\n\n" +
                    "鎖匙圈遊戲: 圍繞籃球場中鎖匙圈指定位置投球，你要爭取最少次數完成所有入球\n\n";
                    UIControlAboutText.GetComponent<Text>().font = ChineseFont;
                    UIControlAboutText.GetComponent<Text>().fontSize = 30;
                    UIControlAboutText.text = "左方控制面板: 按住移動以瞄準籃框\n\n" +
                    "右方投籃按鈕: 瞄準後按一下即投出籃球\n\n" +
                    "右下方操縱桿(自由投球模式): 按住移動不同方向可往所需位置投球";
                    UIAbout_Menu_text.GetComponent<Text>().font = ChineseFont;
                    UIAbout_Menu_text.text = "主目錄";
                }
                else {
                    titleText.text = "ABOUT";
                }
            
            break;
            // exit menu
            case "ExitMenu":
                _ExitMenu.SetActive (true);
            break;

        }
    }

    // Go to next scene and destory ad
    public void loadLevel(string levelToLoad)
    {
        // The ad is removed before the wait, so it is already gone while the old scene is still
        // showing.
        DestoryAd ();
        StartCoroutine (LoadLevelAfterDelay (levelToLoad));
    }


    // wait a little while to load the next scene asynchronously
    IEnumerator LoadLevelAfterDelay(string levelToLoad)
    {
        yield return new WaitForSeconds(0.3f);
        SceneManager.LoadScene(levelToLoad);
    }

    // wait abit before executing method
    public void ShowMenuSlowly(string name)
    {
        StartCoroutine (ShowMenuAfterDelay (name));
    }


    IEnumerator ShowMenuAfterDelay(string name)
    {
        yield return new WaitForSeconds(0.3f);
        ShowMenu (name);
    }

    /// <summary>
    /// Quits game and destroys GoogleMobileAds to prevent bug where adview disappears in next scene
    /// </summary>
    public void QuitGame()
    {
        DestoryAd ();
        SceneManager.LoadScene (LeavingPageToLoad);
    }

    // Turn sound on/off by flipping AudioListener pause bool
    // Also saving the status into cache
    // Functions called in button onclick override
    public void TurnSound()
    {
        // SoundOn is only valid after CheckSound has run in Awake. AudioListener.pause mutes all
        // audio in the scene, not only this menu.
        if (SoundOn)
        {
            AudioListener.pause = true;
            // "×" marks muted; empty text means sound is on.
            UISoundText.text = "×";
            PlayerPrefManager.SetSound("OFF");
            SoundOn=false;
        }
        else
        {
            AudioListener.pause = false; 
            UISoundText.text = "";
            PlayerPrefManager.SetSound("ON");
            SoundOn = true;
        }
    }

    // Called in awake to populate main menu sound icon
    public void CheckSound()
    {
        // Any saved value other than "ON" counts as off.
        if (PlayerPrefManager.GetSound() == "ON")
        {
            UISoundText.text = "";
            AudioListener.pause = false;
            SoundOn = true;
        }
        else
        {
            UISoundText.text = "×";
            AudioListener.pause = true;
            SoundOn = false;
        }
    }

    // link to developer pages
    // called as main menu button's function
    public void LinkGames()
    {
        Application.OpenURL("market://search?q=NorlaFen games");
    }

    public void LinkPrivacyPolicy()
    {
        Application.OpenURL("https://jaltetro1.github.io/index.html");
    }

    public void LinkFacebook()
    {
        Application.OpenURL("fb://page/000000000000000");
    }


    // Go to the next panel when user presses back button
    void Update()
    {
        // On Android the back button arrives as Escape. From the main menu it opens the exit
        // prompt; from any other panel, the exit prompt included, it returns to the main menu.
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            if (_MainMenu.activeSelf)
            {
                ShowMenu("ExitMenu");
            }
            else{
                ShowMenu("MainMenu");
            }
        }
    }

    // Not in use because rate this game button was removed
    public void LinkRateGame()
    {
        Application.OpenURL("market://details?id=com.norlafen.basketballtotalfreeshotshoot");
    }


    // Destroy Ad only destroy one ad but admob has multiple...
    void DestoryAd()
    {
        // MainCamera must carry an AdvertismentMenu component, or GetComponent returns null and
        // this throws.
        MainCamera.GetComponent<AdvertismentMenu> ().DestoryAd ();
    }

    // Menu button clicking sound
    public void PlayClickSound()
    {
        // PlayOneShot lets rapid clicks overlap. It needs an AudioSource on this same object.
        gameObject.GetComponent<AudioSource>().PlayOneShot(clickSound);
    }
}
