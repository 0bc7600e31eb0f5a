/*
 * Drives the player in the numbered levels and in Free Shot. The ball rides in front of the camera
 * until Shoot throws it with the force that FixedUpdate sweeps through the slider, and a countdown
 * then decides whether to reset for the next ball or end the level. In numbered levels every shot
 * moves the player to the next spot in the level's position set, which is picked from
 * gameController by the digits in the scene name; in Free Shot the player returns to where the
 * last shot was taken. After totalShootNum shots, at least clearLevelShotNum makes wins and fewer
 * loses, and PlayerColliderWithBasketBall calls ResetWhenPickingBall when the ball reaches the
 * player while shots remain.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using UnityEngine.SceneManagement;
using System.Text.RegularExpressions;

public class Player : MonoBehaviour {
    //publc variables
    [Header("GameObject")]
    public GameObject ball;
    public GameObject playerCamera;
    public GameObject miniCamera;
    public GameObject shootingCamera;
    public GameObject shoePrintObject;
    public FirstPersonController fpc;
    public GameObject scoreBoardObject;
    public ScoreArea scoreArea;
    public GameController gameController;

    [Header("Float")]
    public float clearLevelShotNum = 3;
    public float ballDistance = 2;
    public float ballThrowingForce;
    public float ballThrowingForcebase = 1000.0f;
    public float ballThrowingForceMax = 5000.0f;
    public float actualforceApply;
    public float actualforceApplyManual;
    /// <summary>
    /// Shots taken so far; it indexes the spot list and the shot-order sprites, so both need
    /// totalShootNum entries.
    /// </summary>
    private int shootNum = 0;
    public float resetTimer = 10.0f;
    private float actualTimer;
    /// <summary>
    /// Shots allowed in the level, read from gameController.startShootNum.
    /// </summary>
    private int totalShootNum;

    [Header("UI")]
    public Slider forceSlider;
    public Text UIScore;
    public Text UIShootNum;
    public Text UIFinishLevelText;
    public Text UIFinishResult;
    public Text UIControlText;
    public Text UIShootText;
    public Text UIResumeText;
    public Text UIRestartText;
    public Text UIMainMenuText;
    public Text UIForceText;
    public Text UIForceTextShadow;
    public Text UIBestScoreText;
    public GameObject HoriDegObject;
    public GameObject VertDegObject;
    public GameObject settingButton;
    public CanvasGroup Control;
    public float controlTextTimer = 20.0f;

    [Header("Bool")]
    public bool holdingBall;
    public bool canShoot;

    /// <summary>
    /// Spots for this level, picked from gameController.LevelPositionSets in Start; entry i is
    /// where the player stands for shot i. It stays unset in Free Shot.
    /// </summary>
    public ArrayList currentLevelPositions;
    /// <summary>
    /// It is also overwritten at each Free Shot throw, so the reset brings the player back to the
    /// last throwing spot.
    /// </summary>
    private Vector3 initialPosition; //used for free shot which doesn't need to reset the position
    public Sprite[] ShotOrderSignsSprite;
    public GameObject ShotOrderImage;

    /// <summary>
    /// Made baskets; compared with clearLevelShotNum at the end and saved as the best score
    /// whenever it is higher.
    /// </summary>
    public float score = 0;
    /// <summary>
    /// Set only when the end of the level is handled; it stops the countdown display and the expiry
    /// check.
    /// </summary>
    public bool noCheckingforTimer;
    public Vector3 previousPosition;
    private Vector3 playerCameraLatestLook;
    public string currentLevel;
    public GameObject frameLight;
    public Text UICountDownText;

    /// <summary>
    /// initialPosition is captured before Start moves anything, so Free Shot begins where the scene
    /// places the player. Free Shot keeps no best score and shows no shot-order sign.
    /// </summary>
    private void Awake() {
        initialPosition = this.gameObject.transform.position;
        currentLevel = SceneManager.GetActiveScene().name;
        if (currentLevel != "Free Shot") {
            ShotOrderImage.SetActive(false);
            UIBestScoreText.text = PlayerPrefManager.GetBestScore(currentLevel).ToString();
        }
        // Gravity is raised to -20 on y; the timer length and shot count are read from
        // gameController, which must already hold them.
        Physics.gravity = new Vector3(0.0f, -20.0f, 0.0f);
        resetTimer = gameController.resetTimer;
        totalShootNum = gameController.startShootNum;

        //UI management
        if (PlayerPrefManager.GetLanguage() == "ChineseTraditional" || PlayerPrefManager.GetLanguage() == "ChineseSimplified") {
            // For either Chinese language setting, replaces the label texts and font and shrinks
            // the two force labels.
            Font fo = (Font)Resources.Load("Roboto-Black");
            UIControlText.GetComponent<Text>().font = fo;
            UIControlText.text = "按住移動\n以瞄準籃框";
            UIShootText.GetComponent<Text>().font = fo;
            UIShootText.text = "投籃";
            UIResumeText.GetComponent<Text>().font = fo;
            UIResumeText.text = "返回遊戲";
            UIRestartText.GetComponent<Text>().font = fo;
            UIRestartText.text = "重新開始";
            UIMainMenuText.GetComponent<Text>().font = fo;
            UIMainMenuText.text = "主目錄";
            UIForceTextShadow.fontSize = 19;
            UIForceTextShadow.GetComponent<Text>().font = fo;
            UIForceTextShadow.text = "<  <  <  力度大小  >  >  >";
            UIForceText.fontSize = 17;
            UIForceText.GetComponent<Text>().font = fo;
            UIForceText.text = "<  力度大小  >";
            UIFinishLevelText.GetComponent<Text>().font = fo;
        }
    }

    // Use this for initialization
    void Start() {
        previousPosition = this.gameObject.transform.position;
        canShoot = true;
        actualTimer = resetTimer;
        holdingBall = true;
        noCheckingforTimer = false;
        ballThrowingForce = ballThrowingForcebase;
        // Kept kinematic while held so the per-frame placement in Update is not undone by physics.
        ball.GetComponent<Rigidbody>().isKinematic = true;
        ball.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
        scoreArea.ResetHitfirstScoreArea();
        UIFinishLevelText.text = string.Empty;
        UIFinishResult.text = string.Empty;
        miniCamera.GetComponent<MiniCamFollow>().ResetMiniCamera();
        if (currentLevel != "Free Shot") {
            // The first run of digits in the scene name picks the position set, counted from one:
            // digits "3" select LevelPositionSets[2]. A non-Free Shot scene needs a digit in its
            // name, or int.Parse throws.
            string levelNumber = Regex.Match(SceneManager.GetActiveScene().name, @"\d+").Value; //get the number scenename
            currentLevelPositions = (ArrayList)gameController.LevelPositionSets[int.Parse(levelNumber) - 1];

            //initial set the position, then set the conform player camera offset.
            this.gameObject.transform.position = (Vector3)currentLevelPositions[0];
        }
        else {
            this.gameObject.transform.position = initialPosition;
        }

        playerCameraLatestLook = playerCamera.transform.forward;
        if (currentLevel != "Free Shot") {
            // StartCoroutine runs the sign coroutine to its first wait at once, so canShoot turns
            // false immediately even though it was set true above.
            StartCoroutine(ShowShootOrderSign());
        }
        // Every slider change, including the ones FixedUpdate makes, is copied into
        // actualforceApply.
        forceSlider.onValueChanged.AddListener(delegate { ValueChangeCheck(); });
    }

    /// <summary>
    /// Resets per-ball state for the next throw without moving the player, since callers reposition
    /// first; it also switches the frame light off and shows the sign for the new shot index.
    /// </summary>
    private void ReStart() {
        canShoot = true;
        frameLight.GetComponent<Animator>().SetBool("lightOn", false);
        actualTimer = resetTimer;
        holdingBall = true;
        noCheckingforTimer = false;
        ballThrowingForce = ballThrowingForcebase;
        ball.GetComponent<Rigidbody>().isKinematic = true;
        ball.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
        scoreArea.ResetHitfirstScoreArea();
        UIFinishLevelText.text = string.Empty;
        UIFinishResult.text = string.Empty;
        miniCamera.GetComponent<MiniCamFollow>().ResetMiniCamera();
        if (SceneManager.GetActiveScene().name != "Free Shot") {
            StartCoroutine(ShowShootOrderSign());
        }
    }

    /// <summary>
    /// In numbered levels this moves the player to the spot for the next shot, because Shoot has
    /// already increased shootNum, and then resets; the countdown restarts from full.
    /// </summary>
    public void ResetWhenPickingBall() {
        if (currentLevel != "Free Shot") {
            this.gameObject.transform.position = (Vector3)currentLevelPositions[shootNum];
        }
        ReStart();
    }

    /// <summary>
    /// Compares with the position stored on the last call and then stores the current one, so it is
    /// meant to be called once per frame; more than 0.02 units counts as walking.
    /// </summary>
    public bool CheckMovement() {
        Vector3 deltaMovement = this.transform.position - previousPosition;
        previousPosition = this.transform.position;
        if (deltaMovement.magnitude > 0.02f)
            return true;
        else
            return false;
    }

    /// <summary>
    /// Adds a made basket, shows made/taken (e.g. "2/4") and lights the frame. The record is
    /// checked on every make, so a best score can be saved before the level ends.
    /// </summary>
    public void Score() {
        score += 1.0f;
        UIScore.text = score.ToString();
        scoreBoardObject.GetComponent<TextMesh>().text = score.ToString() + "/" + shootNum.ToString();
        frameLight.GetComponent<Animator>().SetBool("lightOn", true);
        CompareScore();
    }

    /// <summary>
    /// Higher is better here; an equal score leaves the record untouched, and Free Shot never
    /// records.
    /// </summary>
    private void CompareScore() {
        if (currentLevel != "Free Shot") {
            if (score > PlayerPrefManager.GetBestScore(currentLevel)) {
                PlayerPrefManager.SetBestScore(currentLevel, score);
                UIBestScoreText.text = PlayerPrefManager.GetBestScore(currentLevel).ToString();
            }
        }
    }

    public void ValueChangeCheck() {
        actualforceApply = forceSlider.value;
    }

    /// <summary>
    /// Ignored while canShoot is false, that is, while the sign shows and while a ball is away. The
    /// throw uses the forward captured on the last held frame and the slider force; in Free Shot
    /// the throwing spot is remembered for the next reset.
    /// </summary>
    public void Shoot() {
        if (canShoot == true) {
            holdingBall = false;
            ball.GetComponent<Rigidbody>().isKinematic = false;
            ball.GetComponent<Rigidbody>().AddForce(playerCameraLatestLook * actualforceApply);
            ball.GetComponent<Rigidbody>().angularVelocity = playerCamera.transform.right * -50;
            shootNum += 1;
            gameController.BallShoot();
            UIShootNum.text = shootNum.ToString();
            scoreBoardObject.GetComponent<TextMesh>().text = score.ToString() + "/" + shootNum.ToString();
            canShoot = false;
            miniCamera.GetComponent<MiniCamFollow>().ChangeMiniCameraToRim();
            if (gameController.currentLevel == "Free Shot") {
                initialPosition = this.gameObject.transform.position;
            }
        }
    }

    /// <summary>
    /// Sweeps the force by +18 per physics step from the base until it passes max + 350, then wraps
    /// to the base. The slider is clamped at the max, so with the defaults it shows 5000 for 19
    /// steps (5014 to 5338) before dropping to 1000. The sweep stops once the game is won or over.
    /// </summary>
    private void FixedUpdate() {
        if (!gameController.isGameOverStatus && !gameController.isGameVictoryStatus && (ballThrowingForce <= (ballThrowingForceMax + 350))) {
            ballThrowingForce += 18;
            if (ballThrowingForce > ballThrowingForceMax + 350) {
                ballThrowingForce = ballThrowingForcebase;
            }
        }
        if (ballThrowingForce <= ballThrowingForceMax)
            forceSlider.value = ballThrowingForce;
        else
            forceSlider.value = ballThrowingForceMax;
    }

    // Update is called once per frame
    void Update() {
        if (CheckMovement()) {
            shoePrintObject.GetComponent<ShoePrintState>().Walk();
        }
        else {
            shoePrintObject.GetComponent<ShoePrintState>().Stop();
        }
        // Caps the height at 8.53 by dropping the player to 8.33 and putting the ball back in
        // front of the camera.
        if (this.gameObject.transform.position.y > 8.53f) {
            this.gameObject.transform.position = new Vector3(this.gameObject.transform.position.x, 8.33f, this.gameObject.transform.position.z);
            ball.transform.position = playerCamera.transform.position + playerCamera.transform.forward * ballDistance;
            ball.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
        }
        if (holdingBall == true) {
            // The held ball stays ballDistance units ahead of the camera, and the forward is saved
            // for Shoot; the mini camera is toggled only in Free Shot.
            ball.transform.position = playerCamera.transform.position + playerCamera.transform.forward * ballDistance;
            playerCameraLatestLook = playerCamera.transform.forward;
            ball.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
            UICountDownText.text = string.Empty;
            shootingCamera.GetComponent<CameraController>().resetOffset();
            shootingCamera.SetActive(false);
            if (currentLevel == "Free Shot") {
                miniCamera.SetActive(true);
            }
        }
        else {
            actualTimer = actualTimer - Time.deltaTime;
            if (noCheckingforTimer == false) {
                // The "00" format rounds, so "06" appears at about 6.5 to 5.5 seconds left; the
                // shooting camera switches on then and stays on until the ball is held or the
                // level ends.
                UICountDownText.text = actualTimer.ToString("00");
                if (UICountDownText.text == "06") {
                    shootingCamera.SetActive(true);
                    if (currentLevel == "Free Shot") {
                        miniCamera.SetActive(false);
                    }
                }
            }
            else {
                shootingCamera.SetActive(false);
                if (currentLevel == "Free Shot") {
                    miniCamera.SetActive(true);
                }
                UICountDownText.text = string.Empty;
            }
        }

        //Handing UI
        HoriDegObject.GetComponent<TextMesh>().text = (this.gameObject.transform.rotation.eulerAngles.y - 90.0f).ToString("0.00") + "°";
        // Pitch is shown as positive upward: eulerAngles.x of 350 gives 10, 20 gives 340, and 0
        // gives 0 instead of 360.
        float vertiAngle = 360.0f - playerCamera.transform.rotation.eulerAngles.x;
        if (vertiAngle == 360.0f) {
            vertiAngle = 0.0f;
        }
        else if (vertiAngle < 0.0f) {
            vertiAngle += 360.0f;
        }
        VertDegObject.GetComponent<TextMesh>().text = vertiAngle.ToString("0.00") + "°";

        // Handled once per ball, when the countdown runs out.
        if (actualTimer <= 0.0f && noCheckingforTimer == false) {
            // All shots are used: for example, with 5 shots and clearLevelShotNum 3, three or more
            // makes win and two or fewer lose.
            if (shootNum >= totalShootNum) {
                //This Level Completed
                noCheckingforTimer = true;

                if (score >= clearLevelShotNum) {
                    gameController.GameVictory();
                    UIFinishLevelText.text = gameController.VictoryText;
                    UIFinishResult.text = score + "/" + totalShootNum;
                    this.GetComponent<AudioSource>().volume = 0.5f;
                    this.GetComponent<AudioSource>().PlayOneShot(gameController.levelClearSound);
                    SetAllControlDisappear();
                    StartCoroutine(Succeed());
                }
                else {
                    // Free Shot shows its own end text instead of the game-over text.
                    if (gameController.currentLevel != "Free Shot") {
                        UIFinishLevelText.text = gameController.GameOverText;
                    }
                    else {
                        UIFinishLevelText.text = gameController.FreeShotText;
                    }
                    UIFinishResult.text = score + "/" + totalShootNum;
                    this.GetComponent<AudioSource>().volume = 0.5f;
                    this.GetComponent<AudioSource>().PlayOneShot(gameController.gameOverSound);
                    SetAllControlDisappear();
                    StartCoroutine(Fail());
                }
            }
            else {
                //Keep Going
                if (gameController.currentLevel != "Free Shot") {
                    // The next spot follows shots taken, not makes, so every shot advances; Free
                    // Shot returns to the last throwing spot.
                    this.gameObject.transform.position = (Vector3)currentLevelPositions[shootNum];
                }
                else {
                    this.gameObject.transform.position = initialPosition;
                }
                //rotate the character back to 0 degree on both x(up and down) and y(left and right) on rotating camera
                fpc.m_MouseLook.m_CharacterTargetRot = Quaternion.Euler(0.0f, 90.0f, 0.0f);
                // Together with the yaw of 90 set just above, this brings the horizontal readout
                // back to 0.00° and the pitch to level.
                fpc.m_MouseLook.m_CameraTargetRot = Quaternion.identity;//rotate the camera along x,y,z axis(rotateX,Y,Z)                                                                      
                ReStart();
            }
        }
    }

    /// <summary>
    /// Waits 4 seconds, then calls gameController.LevelClear.
    /// </summary>
    IEnumerator Succeed() {
        yield return new WaitForSeconds(4.0f);
        gameController.LevelClear();
    }

    /// <summary>
    /// Waits 4 seconds, then calls gameController.GameOver.
    /// </summary>
    IEnumerator Fail() {
        yield return new WaitForSeconds(4.0f);
        gameController.GameOver();
    }

    /// <summary>
    /// Locks shooting and the settings button for 2 seconds while showing the sprite for shot
    /// shootNum and blowing the whistle.
    /// </summary>
    IEnumerator ShowShootOrderSign() {
        canShoot = false;
        settingButton.GetComponent<Button>().interactable = false;
        ShotOrderImage.SetActive(true);
        ShotOrderImage.GetComponent<Image>().sprite = ShotOrderSignsSprite[shootNum];
        gameController.BlowWhistle();
        yield return new WaitForSeconds(2.0f);
        ShotOrderImage.SetActive(false);
        settingButton.GetComponent<Button>().interactable = true;
        canShoot = true;
    }

    /// <summary>
    /// Hides the control panel by alpha only; the CanvasGroup's other settings are left unchanged.
    /// </summary>
    public void SetAllControlDisappear() {
        Control.alpha = 0.0f;
    }

    public void SetAllControlAppear() {
        Control.alpha = 1.0f;
    }
}
