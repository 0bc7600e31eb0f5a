/*
 * Drives the start screen, main menu, level select and transition pages through Host commands,
 * then checks shown text, scene changes, saved prefs and the captured log. Each test starts from
 * GameTest's fresh state; some restart with Host.Start after changing the UI culture, and others
 * load a scene directly to skip ahead.
 */
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void StartScreenSavesAndLogsTheLanguageThenOpensTheMenu()
    {
        // With a Traditional Chinese culture the loading screen shows Chinese text, saves and logs
        // ChineseTraditional, and opens the menu between 1.9 and 2.1 seconds.
        CultureInfo.CurrentUICulture = new CultureInfo("zh-TW");
        Host.Start();
        Assert.Contains("Loading Text: 載入中...", Do("show"));
        Assert.Equal("Roboto-Black", Find<Text>("Loading Text").font.name);
        Assert.Equal("ChineseTraditional", PlayerPrefManager.GetLanguage());
        Assert.Contains("Answers: ChineseTraditional", log.ToString());
        Assert.DoesNotContain("scene:", Do("wait 1.9"));
        Assert.Contains("scene: MainMenu", Do("wait 0.2"));

        Host.Start();
        // A copy of the loading screen made with TestingAllLevel already set unlocks all sixteen
        // levels within a frame.
        MenuPauseAndLoadLevel loader = Find<MenuPauseAndLoadLevel>("Loading Screen");
        loader.TestingAllLevel = true;
        Object.Instantiate(loader.gameObject, Vector3.zero, Quaternion.identity);
        Do("wait 0.02");
        Assert.True(PlayerPrefManager.LevelIsUnlocked("Level 16"));
    }

    [Fact]
    public void MenuPanelsOpenFromTheirButtonsAndEscapeGoesBack()
    {
        Do("wait 3");
        Assert.Contains("Title: LEVEL SELECT", Do("click Level Select", "show"));
        Assert.Contains("Title: MAIN MENU", Do("click Main Menu", "show"));
        string about = Do("click About", "show");
        Assert.Contains("Title: ABOUT", about);
        Assert.DoesNotContain("[Quit Game]", about);
        // Escape on About returns to the main menu; Escape on the main menu opens the quit
        // question, which hides Start Game until No is clicked.
        Assert.Contains("[Quit Game]", Do("key Escape", "show"));
        string exit = Do("key Escape", "show");
        Assert.Contains("Quit Question: QUIT GAME?", exit);
        Assert.DoesNotContain("[Start Game]", exit);
        Assert.Contains("[Start Game]", Do("click No", "show"));
    }

    [Fact]
    public void LevelSelectOpensOnlyReachedLevelsAfterAShortDelay()
    {
        // Loading Level 3 alone marks it reached, so Level 2 stays locked, while Level 3's button
        // opens its transition page after 0.2 to 0.3 seconds.
        Engine.Load("Level 3");
        Engine.Load("MainMenu");
        string levels = Do("click Level Select", "show");
        Assert.Contains("[Level 1 Button] Level 1\n", levels);
        Assert.Contains("[Level 2 Button] Level 2 (can't be pressed)", levels);
        Assert.Contains("[Level 3 Button] Level 3\n", levels);
        Assert.Contains("Level 2 Button can't be pressed", Do("click Level 2 Button"));
        Assert.DoesNotContain("scene:", Do("click Level 3 Button", "wait 0.2"));
        Assert.Contains("scene: TransitionPageLevel3", Do("wait 0.1"));
    }

    [Fact]
    public void YesOnTheExitPanelLeaves()
    {
        // Yes moves to the Leaving scene, which also ends the example's input loop.
        Assert.Contains("scene: Leaving", Do("wait 3", "click Quit Game", "click Yes"));
    }

    [Fact]
    public void SoundSwitchIsSavedAndShownInTheMenuAndLevels()
    {
        // Switching sound off saves OFF, pauses the audio listener and shows × on both the menu
        // and the in-level button; switching it on there clears the mark.
        Do("wait 3", "click Sound");
        Assert.Equal("OFF", PlayerPrefManager.GetSound());
        Assert.True(AudioListener.pause);
        Assert.Contains("[Sound] ×", Do("show"));
        Do("click Start Game", "wait 6", "wait 2", "click Pause");
        Assert.Contains("[Sound button] ×", Do("show"));
        Do("click Sound button");
        Assert.Equal("ON", PlayerPrefManager.GetSound());
        Assert.False(AudioListener.pause);
        Assert.Contains("[Sound] \n", Do("click Main Menu", "show"));
    }

    [Fact]
    public void LinksOpenTheirAddresses()
    {
        // Each link is checked by its OpenURL line in the captured log.
        Do("wait 3", "click More Games", "click Privacy Policy", "click Facebook");
        Assert.Contains("OpenURL market://search?q=NorlaFen games", log.ToString());
        Assert.Contains("OpenURL https://jaltetro1.github.io/index.html", log.ToString());
        Assert.Contains("OpenURL fb://page/000000000000000", log.ToString());
    }

    [Fact]
    public void TransitionPageShowsTheLevelAndLoadsItAfterItsDelayOrGo()
    {
        Engine.Load("TransitionPageLevel4");
        string page = Do("show");
        Assert.Contains("Level: LEVEL 4", page);
        Assert.Contains("Target: TARGET: 2 GOALS OUT OF 5 SHOTS", page);
        // Level 4's transition page loads the level between 4.9 and 5.1 seconds, while GO on the
        // Around The World page loads it within a second.
        Assert.DoesNotContain("scene:", Do("wait 4.9"));
        Assert.Contains("scene: Level 4", Do("wait 0.2"));

        Engine.Load("TransitionPageAroundTheWorld");
        Assert.Contains("Loading Text: LOADING...", Do("click GO", "show"));
        Assert.Contains("scene: Around The World", Do("wait 1"));
    }

    [Fact]
    public void ChineseScreensShowTheGamesChineseTexts()
    {
        // A Simplified Chinese culture saves ChineseSimplified, and the menu, transition page and
        // Free Shot show the asserted Chinese texts.
        CultureInfo.CurrentUICulture = new CultureInfo("zh-CN");
        Host.Start();
        Assert.Equal("ChineseSimplified", PlayerPrefManager.GetLanguage());
        string menu = Do("wait 3", "show");
        Assert.Contains("[Start Game] 挑戰賽開始", menu);
        Assert.Contains("Title: 選擇等級", Do("click Level Select", "show"));

        Engine.Load("TransitionPageLevel16");
        string page = Do("show");
        Assert.Contains("Target: 目標: 五投五中", page);
        Assert.Contains("Shooting Position: 投籃位置", page);

        Engine.Load("Free Shot");
        Assert.Contains("UILevel: 自由投籃", Do("show"));
        Assert.Equal("重新開始", Find<Text>("Restart Label").text);
    }
}
