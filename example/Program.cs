// Starts the game as Unity would: builds the scenes, loads the first one, then runs frames and
// plays the player's part from commands on standard input, one a line, until the input ends.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

Host.Start();
Console.Write(Host.Do("wait 3"));
for (string line; SceneManager.GetActiveScene().name != "Leaving" && (line = Console.ReadLine()) != null;)
{
    Console.Write(Host.Do(line));
}

/// <summary>
/// The engine's and the player's part: wait S, click NAME, key Escape, touch A B, move X Z, show.
/// </summary>
public static class Host
{
    public static void Start()
    {
        Scenes.Register();
        Engine.Load("Loading");
    }

    /// <summary>Carries out one command and returns what it prints, with the new scene's name when it changed.</summary>
    public static string Do(string line)
    {
        string scene = SceneManager.GetActiveScene().name;
        string[] words = line.Trim().Split(' ', 2);
        string argument = words.Length > 1 ? words[1] : "";
        string output = words[0] switch
        {
            "wait" => Wait(argument),
            "click" => Click(argument),
            "key" => Enum.TryParse(argument, out KeyCode key) ? Frame(() => Engine.PressKey(key)) : "unknown key: " + argument + "\n",
            "touch" => Touch(argument.Split(' ')),
            "move" => Move(argument.Split(' ')),
            "show" => Show(),
            _ => "unknown command: " + line + "\n"
        };
        if (SceneManager.GetActiveScene().name != scene) output += "scene: " + SceneManager.GetActiveScene().name + "\n";
        return output;
    }

    static string Wait(string seconds)
    {
        if (!Number(seconds, out float s)) return "wait takes seconds: " + seconds + "\n";
        Engine.Run(s);
        return "";
    }

    static string Click(string name)
    {
        Button button = Engine.Find(name)?.GetComponent<Button>();
        if (button == null) return "no button: " + name + "\n";
        bool pressed = false;
        return Frame(() => pressed = Engine.Click(button)) + (pressed ? "" : name + " can't be pressed\n");
    }

    static string Touch(string[] names)
    {
        GameObject trigger = Engine.Find(names[0]);
        Collider other = names.Length == 2 ? Engine.Find(names[1])?.GetComponent<Collider>() : null;
        if (trigger == null || other == null) return "touch takes a trigger and a collider: " + string.Join(" ", names) + "\n";
        return Frame(() => Engine.Touch(trigger, other));
    }

    static string Move(string[] xz)
    {
        GameObject player = Engine.Find("Player");
        float x = 0, z = 0;
        if (player == null || xz.Length != 2 || !Number(xz[0], out x) || !Number(xz[1], out z)) return "move takes X Z, in a court\n";
        return Frame(() => player.transform.position = new Vector3(x, player.transform.position.y, z));
    }

    static bool Number(string text, out float number) => float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number);

    // What happens on a touch of the screen or a key takes one frame
    static string Frame(Action action)
    {
        action();
        Engine.Run(Engine.FrameLength);
        return "";
    }

    static string Show()
    {
        StringBuilder shown = new StringBuilder("scene: " + SceneManager.GetActiveScene().name + "\n");
        foreach (GameObject o in Engine.Objects.Where(o => o.activeInHierarchy))
        {
            Button button = o.GetComponent<Button>();
            string text = o.GetComponent<Text>()?.text ?? o.GetComponent<TextMesh>()?.text;
            if (button != null)
                shown.Append("[" + o.name + "] " + o.GetComponentInChildren<Text>()?.text.Replace("\n", " ") + (button.interactable ? "" : " (can't be pressed)") + "\n");
            else if (!string.IsNullOrEmpty(text) && o.transform.parent?.gameObject.GetComponent<Button>() == null)
                shown.Append(o.name + ": " + text.Replace("\n", " ") + "\n");
        }
        return shown.ToString();
    }
}
