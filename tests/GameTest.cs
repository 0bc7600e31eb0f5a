using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>Each test starts the game afresh, as the example does: no saved prefs, the start screen loaded.</summary>
public abstract class GameTest
{
    protected readonly StringWriter log = new StringWriter();

    /// <summary>
    /// Every test starts with no prefs, normal time and en-US text. Console output goes to log so
    /// tests can check what the game prints.
    /// </summary>
    protected GameTest()
    {
        Console.SetOut(log);
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        CultureInfo.CurrentUICulture = new CultureInfo("en-US");
        Host.Start();
    }

    protected static string Do(params string[] commands) => string.Concat(commands.Select(Host.Do));

    protected static string Shot(bool goal) => goal ? Do("wait 2", "click Shoot", "touch ScoreArea Ball", "wait 6.2") : Do("wait 2", "click Shoot", "wait 6.2");

    protected static T Find<T>(string name) => Engine.Find(name).GetComponent<T>();
}
