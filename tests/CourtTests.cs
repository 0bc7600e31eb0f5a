/*
 * Plays court scenes through the example's text commands and checks positions, shown text, saved
 * records and the ad banner. Each test gets GameTest's fresh start, loads a scene with Engine.Load
 * and drives it with Do, Shot and Find. A Shot waits, clicks Shoot, lets the ball touch ScoreArea
 * if it is to be a goal, then waits 6.2 seconds; a touch of BallCollider by the ball returns the
 * ball at once. Positions are compared as printed text, so only the printed digits must match.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CourtTests : GameTest
{
    static Vector3 Position(string name) => Engine.Find(name).transform.position;

    [Fact]
    public void ChallengeLevelClearedAtItsTargetKeepsTheBestScoreAndOpensTheNextLevel()
    {
        Engine.Load("Level 1");
        // Level 1 puts the player at its first spot; after the goal and the wait the player stands
        // at the next one, x -34.17.
        Assert.Equal(new Vector3(-41.51f, 8.33f, 0).ToString(), Position("Player").ToString());
        Do("wait 2");
        float force = Find<Slider>("Force").value;
        string shot = Do("click Shoot", "show");
        Assert.Contains("UICountDownText: 06", shot);
        // The speed and its x part both equal force times one frame length, so the shot goes
        // straight along +x.
        Assert.Equal(force * Engine.FrameLength, Find<Rigidbody>("Ball").velocity.magnitude, 3);
        Assert.Equal(force * Engine.FrameLength, Find<Rigidbody>("Ball").velocity.x, 3);
        Do("touch ScoreArea Ball", "wait 6.2");
        Assert.Equal(new Vector3(-34.17f, 8.33f, 0).ToString(), Position("Player").ToString());
        // Three misses and a shot returned by BallCollider follow the first goal, giving 1 goal of
        // 5 shots, which clears the level.
        for (int i = 0; i < 3; i++) Shot(false);
        Do("wait 2", "click Shoot", "touch BallCollider Ball", "wait 6.2");
        string cleared = Do("show");
        Assert.Contains("UIFinishLevelText: LEVEL CLEARED", cleared);
        Assert.Contains("UIFinishResult: 1/5", cleared);
        Assert.Contains("Score Board: 1/5", cleared);
        Assert.Equal(1f, PlayerPrefManager.GetBestScore("Level 1"));
        // Clearing Level 1 does not unlock Level 2; only Level 2's own start, after its transition
        // page, does, with a best score of 0.
        Assert.Contains("scene: TransitionPageLevel2", Do("wait 4"));
        Assert.False(PlayerPrefManager.LevelIsUnlocked("Level 2"));
        Assert.Contains("UIBestScoreText: 0", Do("wait 5", "show"));
        Assert.True(PlayerPrefManager.LevelIsUnlocked("Level 2"));
    }

    [Fact]
    public void FreeShotShootsFromWhereThePlayerWalksAndTheBallComesBack()
    {
        Engine.Load("Free Shot");
        Do("move -20 12", "click Shoot", "touch BallCollider Ball", "click Shoot");
        Assert.Contains("UIShootNum: 2", Do("show"));
        // Walking away while the ball flies does not keep the player there: after the wait it is
        // back at the last shot's spot.
        Do("move -60 -5", "wait 6.2");
        Assert.Equal(new Vector3(-20, 8.33f, 12).ToString(), Position("Player").ToString());
    }

    [Fact]
    public void AroundTheWorldMovesOnAfterGoalsAndKeepsTheFewestTrials()
    {
        PlayerPrefManager.SetBestScoreAroundTheWorld("Around The World", 20);
        Engine.Load("Around The World");
        Do("wait 2", "click Shoot", "click Pause", "click Resume", "click Shoot", "wait 6.2");
        Assert.Equal(new Vector3(-5.7f, 8.33f, 23.5f).ToString(), Position("Player").ToString());
        Shot(true);
        Assert.Equal(new Vector3(-13.5f, 8.33f, 23.5f).ToString(), Position("Player").ToString());
        // One goalless opening trial plus eleven goals make twelve trials, fewer than the preset
        // 20, so 12 is saved as the record.
        for (int i = 0; i < 10; i++) Shot(true);
        Assert.Contains("UIFinishResult: Record Broken YOU MAKE All 11 SHOTS WITH 12 TRIALS", Do("show"));
        Assert.Equal(12, PlayerPrefManager.GetBestScoreAroundTheWorld("Around The World"));
        string end = Do("wait 5", "show");
        Assert.Contains("[Main Menu]", end);
        Assert.DoesNotContain("[Resume]", end);

        Do("click Restart", "wait 1");
        Assert.Equal("12", Find<Text>("UIBestScoreText").text);
        // Twelve trials with the first one missed only equal the record of 12, so Record Broken is
        // absent.
        for (int i = 0; i < 12; i++) Shot(i > 0);
        Assert.Contains("UIFinishResult: YOU MAKE All 11 SHOTS WITH 12 TRIALS", Do("show"));
    }

    [Fact]
    public void PauseStopsTheTimersAndTheLastShotLeavesAPanelWithoutResume()
    {
        Engine.Load("Level 4");
        // The countdown still reads 05 after 3 paused seconds, so pausing stops it.
        Do("wait 2", "click Shoot", "wait 1", "click Pause");
        string paused = Do("wait 3", "show");
        Assert.Contains("[Resume]", paused);
        Assert.Contains("UICountDownText: 05", paused);
        string resumed = Do("click Resume", "click Shoot", "wait 1", "show");
        Assert.Contains("UICountDownText: 04", resumed);
        Assert.Contains("UIShootNum: 1", resumed);
        Assert.Contains("[Resume]", Do("key Escape", "wait 9", "show"));
        Assert.DoesNotContain("[Resume]", Do("key Escape", "show"));
        // Restarting from the pause panel must leave time at scale 1 and the shot count empty.
        Do("click Pause", "click Restart", "wait 0.1");
        Assert.Equal("", Find<Text>("UIShootNum").text);
        Assert.Equal(1, Time.timeScale);

        // One goal in five shots misses Level 4's target of 2, so GAME OVER shows with neither
        // Resume nor the sound button.
        for (int i = 0; i < 5; i++) Shot(i == 0);
        string over = Do("wait 4", "key Escape", "show");
        Assert.Contains("UIFinishLevelText: GAME OVER", over);
        Assert.Contains("[Restart]", over);
        Assert.DoesNotContain("[Resume]", over);
        Assert.DoesNotContain("[Sound button]", over);
        Assert.Contains("scene: MainMenu", Do("click Main Menu"));
    }

    [Fact]
    public void MiniCameraFollowsThePlayerThenTheRimOfItsCourt()
    {
        Engine.Load("Level 1");
        Camera miniCamera = Find<Camera>("Mini Camera");
        Do("wait 2");
        Assert.Equal(15f, miniCamera.orthographicSize);
        Assert.Equal((Position("Player") + new Vector3(0, 20, 0)).ToString(), Position("Mini Camera").ToString());
        // The mini camera moves from 20 units over the player at size 15 to 10 units over Outdoor
        // Rim at size 3.03; a second trigger touch makes the next shot show Rim instead.
        Do("touch MiniCamTrigger Player", "click Shoot");
        Assert.Equal(3.03f, miniCamera.orthographicSize);
        Assert.Equal((Position("Outdoor Rim") + new Vector3(0, 10, 0)).ToString(), Position("Mini Camera").ToString());
        Do("touch MiniCamTrigger Player", "touch BallCollider Ball", "wait 2", "click Shoot");
        Assert.Equal((Position("Rim") + new Vector3(0, 10, 0)).ToString(), Position("Mini Camera").ToString());
    }

    [Fact]
    public void BallBackToThePlayerReadiesTheNextShot()
    {
        Engine.Load("Level 1");
        Do("wait 2", "click Shoot", "touch ScoreArea Ball", "touch BallCollider Ball");
        Transform camera = Engine.Find("Player Camera").transform;
        // The returned ball is kinematic, 2 units in front of the player camera, and the player is
        // already at the second spot without a wait.
        Assert.Equal((camera.position + camera.forward * 2).ToString(), Position("Ball").ToString());
        Assert.True(Find<Rigidbody>("Ball").isKinematic);
        Assert.Equal(new Vector3(-34.17f, 8.33f, 0).ToString(), Position("Player").ToString());
        Assert.Contains("Pause can't", Do("click Pause"));
        Assert.Contains("UIShootNum: 1", Do("click Shoot", "show"));
        Do("wait 2", "click Shoot", "touch ScoreArea Ball");
        Assert.Contains("Score Board: 2/2", Do("show"));
    }

    [Fact]
    public void GoalsCountOncePerShotWhileTheCameraFollowsTheBallAndShoePrintsShowWalking()
    {
        Engine.Load("Free Shot");
        // The player's touch scores nothing, and the ball's second touch in the same shot is
        // ignored.
        Do("click Shoot", "touch ScoreArea Player", "touch ScoreArea Ball", "touch ScoreArea Ball");
        Assert.Equal("1", Find<Text>("UIScore").text);
        Assert.True(Engine.Find("Shooting Camera").activeSelf);
        Vector3 camera = Position("Shooting Camera");
        // Shifting the ball and letting a frame pass shifts the shooting camera by the same
        // amount, keeping its offset.
        Engine.Find("Ball").transform.position = Position("Ball") + new Vector3(1, 2, 3);
        Do("wait 0.02");
        Assert.Equal((camera + new Vector3(1, 2, 3)).ToString(), Position("Shooting Camera").ToString());

        // The shoe prints show walking only while moves keep coming.
        Do("move -30 0");
        Assert.True(Find<Animator>("Shoe Prints").GetBool("walking"));
        Do("wait 0.02");
        Assert.False(Find<Animator>("Shoe Prints").GetBool("walking"));
        Assert.Equal(DateTime.Now.ToString("hh:mm"), Find<TextMesh>("Clock").text);
    }

    [Fact]
    public void BannerShowsInMenuAndLevelsAndIsDestroyedBeforeSceneChanges()
    {
        // Each banner is loaded in its scene and destroyed as that scene is left.
        Do("wait 3");
        GoogleMobileAds.Api.BannerView menuBanner = Find<AdvertismentMenu>("Main Camera").bannerView;
        Assert.True(menuBanner.IsLoaded);
        Assert.False(menuBanner.IsDestroyed);
        Do("click Free Shot");
        Assert.True(menuBanner.IsDestroyed);
        Do("wait 6");
        GoogleMobileAds.Api.BannerView levelBanner = Find<AdvertismentMenu>("Game Controller").bannerView;
        Assert.True(levelBanner.IsLoaded);
        Do("click Pause", "click Main Menu");
        Assert.True(levelBanner.IsDestroyed);
    }
}
