// The engine's part of the game's scenes: each builder makes the objects a Unity scene holds, with the game's
// real scripts on them. Blank sprites, sounds and fonts stand in for the art.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;

/// <summary>
/// Each builder runs inside Engine.Load after the previous scene's objects and routines are
/// cleared, and it only creates and wires objects. Awake and Start of the scripts come once the
/// builder returns, so every field set here is in place before any script runs.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Scene names must match the strings passed to loadLevel, VictoryLevel and levelToLoad
    /// exactly, spaces included. Engine.Load with a name not registered here builds an empty scene
    /// instead of failing.
    /// </summary>
    public static void Register()
    {
        Engine.Register("Loading", Loading);
        Engine.Register("MainMenu", MainMenu);
        for (int i = 1; i <= 16; i++)
        {
            // A for loop's variable is shared by all iterations, so lambdas capturing i would all
            // see 17 once the loop ends. The copy gives each pair of builders its own number.
            int level = i;
            Engine.Register("TransitionPageLevel" + level, () => TransitionPage("Level " + level));
            // For i = 3 this registers "TransitionPageLevel3", whose page carries "Level 3", and
            // "Level 3" itself, built by Level(3).
            Engine.Register("Level " + level, () => Level(level));
        }
        Engine.Register("TransitionPageFreeShot", () => TransitionPage("Free Shot"));
        // Free Shot reuses the challenge builder with level 0, which Level treats as the free
        // mode.
        Engine.Register("Free Shot", () => Level(0));
        Engine.Register("TransitionPageAroundTheWorld", () => TransitionPage("Around The World"));
        Engine.Register("Around The World", AroundTheWorld);
    }

    static void Loading()
    {
        MenuPauseAndLoadLevel loader = Add<MenuPauseAndLoadLevel>("Loading Screen");
        loader.levelToLoad = "MainMenu";
        loader.UILoading_text = Label("Loading Text", "LOADING...");
    }

    static void MainMenu()
    {
        // The stub's constructor makes this EventSystem.current, so the menu has a current event
        // system from the moment it is built.
        new GameObject("EventSystem").AddComponent<EventSystem>();
        MainMenuManager menu = Add<MainMenuManager>("Menu Manager");
        menu.gameObject.AddComponent<AudioSource>();
        menu.MainCamera = Add<AdvertismentMenu>("Main Camera").gameObject;
        menu.titleText = Label("Title", "MAIN MENU");
        menu.UISoundText = ButtonLabel("Sound", "", menu.TurnSound);

        // Panels are root objects and their buttons are children. Deactivating a panel therefore
        // makes its buttons inactive in hierarchy, so Host's show skips them and Engine.Click
        // refuses them.
        GameObject main = menu._MainMenu = new GameObject("Main Panel");
        menu.UIFreeShot_Button_text = ButtonLabel("Free Shot", "FREE SHOT", () => menu.loadLevel("TransitionPageFreeShot"), main);
        menu.UIStartGame_Button_text = ButtonLabel("Start Game", "START GAME", () => menu.loadLevel("TransitionPageLevel1"), main);
        menu.UIAround_The_World_text = ButtonLabel("Around The World", "AROUND THE WORLD", () => menu.loadLevel("TransitionPageAroundTheWorld"), main);
        menu.UILevelSelect_Button_text = ButtonLabel("Level Select", "LEVEL SELECT", () => menu.ShowMenu("LevelSelect"), main);
        menu.UIAbout_Button_text = ButtonLabel("About", "ABOUT", () => menu.ShowMenu("About"), main);
        menu.UIQuitGame_Button_text = ButtonLabel("Quit Game", "QUIT GAME", () => menu.ShowMenu("ExitMenu"), main);
        // ButtonLabel returns the label, so its parent is the Quit Game button object itself.
        menu.QuitButton = menu.UIQuitGame_Button_text.transform.parent.gameObject;
        // These three buttons are reachable only through their listeners, since no field keeps
        // them.
        ButtonLabel("More Games", "MORE GAMES", menu.LinkGames, main);
        ButtonLabel("Privacy Policy", "PRIVACY POLICY", menu.LinkPrivacyPolicy, main);
        ButtonLabel("Facebook", "FACEBOOK", menu.LinkFacebook, main);

        GameObject levels = menu._LevelsMenu = new GameObject("Level Select Panel");
        menu.UILevelSelect_Menu_text = ButtonLabel("Main Menu", "MAIN MENU", () => menu.ShowMenu("MainMenu"), levels);
        menu.LevelsPanel = Child(new GameObject("Level Buttons"), levels);
        // The inactive parent keeps the prefab button out of show and click, since
        // activeInHierarchy is false for everything under it.
        GameObject prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);
        // Enumerable.Repeat repeats one reference, so all 16 entries are the same button object,
        // with no listener and an empty label.
        menu.LevelButtonPrefabs = Enumerable.Repeat(ButtonLabel("Level Button", "", null, prefabs).transform.parent.gameObject, 16).ToArray();
        // Names run from "Level 1" to "Level 16", matching the registered level scenes and the
        // keys PlayerPrefManager builds from level names.
        menu.LevelNames = Enumerable.Range(1, 16).Select(i => "Level " + i).ToArray();

        GameObject about = menu._AboutMenu = new GameObject("About Panel");
        menu.UIAbout_Menu_text = ButtonLabel("Main Menu", "MAIN MENU", () => menu.ShowMenu("MainMenu"), about);
        menu.UIInstruction_text = Label("Instructions", "FREE SHOT: SHOOT FROM ANYWHERE ON THE INDOOR AND OUTDOOR COURTS\n" +
            "CHALLENGE: 16 LEVELS, EACH WITH ITS OWN SHOOTING POSITIONS AND TARGET\nAROUND THE WORLD: MAKE EVERY SHOT AROUND THE KEY IN AS FEW TRIALS AS YOU CAN", about);
        menu.UIControlAboutText = Label("Controls", "LEFT PAD: HOLD AND MOVE TO AIM\nSHOOT BUTTON: TAP TO SHOOT\nJOYSTICK (FREE SHOT): MOVE AROUND THE COURT", about);

        GameObject exit = menu._ExitMenu = new GameObject("Exit Panel");
        menu.UIQuitGame_text = Label("Quit Question", "QUIT GAME?", exit);
        menu.UIYes_text = ButtonLabel("Yes", "YES", menu.QuitGame, exit);
        menu.UINo_text = ButtonLabel("No", "NO", () => menu.ShowMenu("MainMenu"), exit);
        // Fill comes last so that it only creates blanks for the fields still null after the
        // explicit wiring above.
        Fill(menu);
    }

    static void TransitionPage(string level)
    {
        LevelTransitionPage page = Add<LevelTransitionPage>("Transition Page");
        page.gameObject.AddComponent<AudioSource>();
        page.levelToLoad = level;
        page.UIbackgroundImage = Add<Image>("Shooting Positions").gameObject;
        page.UILevelText = Label("Level", "");
        // Only Free Shot gets its own wording; every level page shows the same "SHOOTING POSITION"
        // text.
        page.UIShootingPositionText = Label("Shooting Position", level == "Free Shot" ? "SHOOT FROM ANYWHERE" : "SHOOTING POSITION");
        page.UILevelClearText = Label("Target", "");
        // ButtonLabel's first argument names the button object, so the command "click GO" presses
        // it.
        page.UIGoButtonText = ButtonLabel("GO", "GO", page.GoLoadLevel);
        page.UILoadingText = Label("Loading Text", "LOADING...").gameObject;
        // Hidden at build, so show does not list it until something sets it active.
        page.UILoadingText.SetActive(false);
        Fill(page);
    }

    // Level 0 is Free Shot
    static void Level(int level)
    {
        // Controller and player point at each other before either script wakes.
        GameController controller = Add<GameController>("Game Controller");
        Player player = Add<Player>("Player");
        controller.player = player;
        player.gameController = controller;
        // Challenge levels start with 5 shots, Free Shot with 999.
        controller.startShootNum = level == 0 ? 999 : 5;
        // Level 5 leads to "TransitionPageLevel6"; Level 16 and Free Shot go back to "MainMenu".
        controller.VictoryLevel = level == 0 || level == 16 ? "MainMenu" : "TransitionPageLevel" + (level + 1);
        // (level + 2) / 3 in integer division gives 1 for levels 1 to 3, 2 for levels 4 to 6 and 3
        // for levels 7 to 9. Levels 10 to 14 get 4, levels 15 and 16 get 5, and Free Shot gets
        // 1000.
        player.clearLevelShotNum = level == 0 ? 1000 : level <= 9 ? (level + 2) / 3 : level <= 14 ? 4 : 5;
        // The shot count sizes the shot-order sprites and the "Shot Left" objects: 5 of each here.
        Court(controller, player, 5);
        // A child of the player object, so it moves with the player and its script runs only while
        // the player is active.
        PlayerColliderWithBasketBall ballCollider = Add<PlayerColliderWithBasketBall>("BallCollider", player.gameObject);
        ballCollider.gameObject.AddComponent<Collider>();
        ballCollider.player = player.gameObject;
    }

    static void AroundTheWorld()
    {
        GameControllerAroundTheWorld controller = Add<GameControllerAroundTheWorld>("Game Controller");
        PlayerAroundTheWorld player = Add<PlayerAroundTheWorld>("Player");
        controller.player = player;
        player.gameController = controller;
        // Around The World uses 11 both for the controller's starting shots and for the court's
        // shot sprites and markers.
        controller.startShootNum = 11;
        Court(controller, player, 11);
    }

    // What a court holds for either game controller and its player, whose fields share their names
    static void Court(dynamic controller, dynamic player, int shots)
    {
        // Controller and player arrive as dynamic, so every member named below is bound at run
        // time. A name that one of the two types lacks throws RuntimeBinderException when the
        // scene is built, not at compile time. The casts give the two objects static types.
        GameObject controllerObject = ((Component)controller).gameObject, playerObject = ((Component)player).gameObject;
        controllerObject.AddComponent<AdvertismentMenu>();
        controllerObject.AddComponent<AudioSource>();
        // The "Player" tag lets FindGameObjectsWithTag("Player") find this object.
        playerObject.tag = "Player";
        playerObject.AddComponent<Collider>();
        playerObject.AddComponent<AudioSource>();
        // With yaw 90, the stub's forward is (sin 90·cos 0, 0, cos 90) = (1, 0, 0). The player at
        // x = -41.68 therefore faces the indoor rim at x = -1.5, which is 40.18 units ahead.
        playerObject.transform.position = new Vector3(-41.68f, 8.33f, 0);
        playerObject.transform.rotation = Quaternion.Euler(0, 90, 0);
        player.fpc = playerObject.AddComponent<FirstPersonController>();
        GameObject playerCamera = player.playerCamera = Child(new GameObject("Player Camera"), playerObject);
        // The camera has just been parented with no offset, so setting its world position stores a
        // local offset of (0, 1.6, 0) above the player.
        playerCamera.transform.position = playerObject.transform.position + new Vector3(0, 1.6f, 0);
        playerCamera.transform.rotation = playerObject.transform.rotation;

        // A root object, so the ball stays where it is when the player's position changes.
        GameObject ball = player.ball = new GameObject("Ball") { tag = "BasketBall" };
        ball.AddComponent<Rigidbody>();
        ball.AddComponent<Collider>();
        ScoreArea scoreArea = player.scoreArea = Add<ScoreArea>("ScoreArea");
        scoreArea.gameObject.AddComponent<Collider>();
        scoreArea.player = playerObject;

        MiniCamFollow miniCamera = Add<MiniCamFollow>("Mini Camera");
        miniCamera.gameObject.AddComponent<Camera>();
        miniCamera.objectToFollow = miniCamera.player = playerObject;
        // Indoor rim at z = 0 here and outdoor rim at z = 150 below. Both are bare objects with
        // only a Transform, used as positions.
        miniCamera.rim = new GameObject("Rim");
        miniCamera.rim.transform.position = new Vector3(-1.5f, 10, 0);
        player.miniCamera = miniCamera.gameObject;
        MiniCamTrigger trigger = Add<MiniCamTrigger>("MiniCamTrigger");
        trigger.gameObject.AddComponent<Collider>();
        trigger.miniCamera = miniCamera.gameObject;
        trigger.outdoorRim = new GameObject("Outdoor Rim");
        trigger.outdoorRim.transform.position = new Vector3(-1.5f, 10, 150);
        CameraController shootingCamera = Add<CameraController>("Shooting Camera");
        shootingCamera.gameObject.AddComponent<Camera>();
        shootingCamera.ball = ball;
        player.shootingCamera = shootingCamera.gameObject;
        // Placed under the player, so the shoe prints follow the player's moves.
        ShoePrintState shoePrints = Add<ShoePrintState>("Shoe Prints", playerObject);
        shoePrints.gameObject.AddComponent<Animator>();
        player.shoePrintObject = shoePrints.gameObject;
        player.frameLight = Add<Animator>("Frame Light").gameObject;
        player.scoreBoardObject = Add<TextMesh>("Score Board").gameObject;
        player.HoriDegObject = Add<TextMesh>("Horizontal Angle").gameObject;
        player.VertDegObject = Add<TextMesh>("Vertical Angle").gameObject;
        controller.clockObject = Add<TextMesh>("Clock").gameObject;
        player.ShotOrderImage = Add<Image>("Shot Order Sign").gameObject;
        // With N shots, the sprites are named "Shot 1" to "Shot N"; only their names tell them
        // apart.
        player.ShotOrderSignsSprite = Enumerable.Range(1, shots).Select(i => new Sprite { name = "Shot " + i }).ToArray();
        // One marker per shot, named from "Shot Left 1" onward; all of them are active root
        // objects.
        controller.UIExtraShoots = Enumerable.Range(1, shots).Select(i => new GameObject("Shot Left " + i)).ToArray();

        // The aim label, shoot button and force slider all sit under this one CanvasGroup object.
        CanvasGroup controls = player.Control = Add<CanvasGroup>("Controls");
        player.UIControlText = Label("Control Pad", "HOLD AND MOVE TO AIM", controls.gameObject);
        // Lambdas are needed because a method group on a dynamic value can't be converted to
        // UnityAction. The call is bound only when the button is clicked.
        player.UIShootText = ButtonLabel("Shoot", "SHOOT", () => player.Shoot(), controls.gameObject);
        player.forceSlider = Add<Slider>("Force", controls.gameObject);
        player.UIForceText = Label("Force Text", "<  FORCE  >", controls.gameObject);
        player.UIForceTextShadow = Label("Force Text Shadow", "<  <  <  FORCE  >  >  >", controls.gameObject);
        // The pause button is a root object outside the Controls panel. The field keeps the Button
        // object rather than its label.
        player.settingButton = ButtonLabel("Pause", "II", () => controller.GoPause()).transform.parent.gameObject;
        // The three pause buttons and the sound button get the ShowOnPause tag on the button
        // object, so FindGameObjectsWithTag can gather them while they are active.
        player.UIResumeText = OnPause(ButtonLabel("Resume", "RESUME", () => controller.ResumeGame()));
        player.UIRestartText = OnPause(ButtonLabel("Restart", "RESTART", () => controller.RestartCurrentLevel()));
        player.UIMainMenuText = OnPause(ButtonLabel("Main Menu", "MAIN MENU", () => controller.GoMainMenu()));
        controller.UISoundText = OnPause(ButtonLabel("Sound button", "", () => controller.TurnSound()));
        // Both scripts are filled after all the wiring, so only fields still null get blanks.
        Fill(controller);
        Fill(player);
    }

    /// <summary>
    /// Creates a named object, places it under parent when one is given, and returns a new
    /// component of type T on it.
    /// </summary>
    static T Add<T>(string name, GameObject parent = null) where T : Component, new()
    {
        return Child(new GameObject(name), parent).AddComponent<T>();
    }

    static GameObject Child(GameObject child, GameObject parent)
    {
        // worldPositionStays false keeps the new child's zero local offset, so the child sits at
        // the parent's position.
        if (parent != null) child.transform.SetParent(parent.transform, false);
        return child;
    }

    static Text Label(string name, string text, GameObject parent = null)
    {
        Text label = Add<Text>(name, parent);
        label.text = text;
        return label;
    }

    // A button with a child label, which is returned
    static Text ButtonLabel(string name, string label, UnityAction onClick, GameObject parent = null)
    {
        // The button takes the given name and its label child gets " Label" added, as in "Shoot"
        // and "Shoot Label". Host's show prints the button with its label's text and skips the
        // label's own line, because the label's parent holds a Button.
        Button button = Add<Button>(name, parent);
        // A null onClick leaves the button with no listener, so clicking it succeeds but does
        // nothing.
        if (onClick != null) button.onClick.AddListener(onClick);
        return Label(name + " Label", label, button.gameObject);
    }

    static Text OnPause(Text buttonLabel)
    {
        // The tag goes on the button object, which is the label's parent, not on the label itself.
        buttonLabel.transform.parent.gameObject.tag = "ShowOnPause";
        return buttonLabel;
    }

    // Fields that only need a blank object of their type get one named after the field
    static void Fill(MonoBehaviour script)
    {
        // Only public fields holding null are touched, so fields already set are left alone. Null
        // string and array fields fall through every branch below and stay null.
        foreach (var field in script.GetType().GetFields().Where(f => f.GetValue(script) == null))
        {
            // A Component that is a MonoBehaviour gets nothing, so Fill never adds a script for
            // the engine to wake. Other Components are added to a fresh object through reflection,
            // since AddComponent<T> needs its type at compile time. Any other UnityEngine.Object,
            // such as a Sprite, is made with its parameterless constructor.
            Type type = field.FieldType;
            // A GameObject field named x gets a new active root object named "x", which then
            // appears among the scene's objects like any other.
            if (type == typeof(GameObject)) field.SetValue(script, new GameObject(field.Name));
            else if (type.IsSubclassOf(typeof(Component)) && !type.IsSubclassOf(typeof(MonoBehaviour)))
                field.SetValue(script, typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(new GameObject(field.Name), null));
            else if (type.IsSubclassOf(typeof(UnityEngine.Object))) field.SetValue(script, Activator.CreateInstance(type));
        }
    }
}
