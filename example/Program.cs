// Stands in for the Unity player that starts the game: it loads the "title" scene and plays from
// standard input, one command a line (see README.md). PlayerPrefs live in the file given as the
// first argument.
using System;
using System.Globalization;
using UnityEngine;

PlayerPrefs.Path = args.Length > 0 ? args[0] : "playerprefs.txt";
Scenes.Register();
Engine.Load("title");
Run(1, true);
string line;
while ((line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0)
    {
        continue;
    }
    if (words[0] == "quit")
    {
        break;
    }
    // One frame takes the command, the next draws what it did.
    int frames = 2;
    GameObject player = GameObject.Find("Player");
    GameObject target = words.Length > 1 ? GameObject.Find(words[1]) : null;
    if (int.TryParse(words[0], out int n) && n >= 0 && n < Engine.Buttons.Count)
    {
        Engine.Click(n);
    }
    else if (words[0] == "esc")
    {
        Input.Press(KeyCode.Escape);
    }
    else if (words[0] == "key" && words.Length > 1 && Enum.TryParse(words[1], true, out KeyCode key))
    {
        Input.Press(key);
    }
    else if (words[0] == "move" && words.Length > 2)
    {
        Input.SetAxis("Horizontal", float.Parse(words[1], CultureInfo.InvariantCulture));
        Input.SetAxis("Vertical", float.Parse(words[2], CultureInfo.InvariantCulture));
    }
    else if (words[0] == "wait" && words.Length > 1)
    {
        frames = int.Parse(words[1]);
    }
    else if (words[0] == "touch" && target != null && player != null)
    {
        target.SendMessage("OnCollisionEnter2D", new Collision2D(player));
    }
    else if (words[0] == "leave" && target != null && player != null)
    {
        target.SendMessage("OnTriggerExit2D", player.GetComponent<Collider2D>());
    }
    else if (words[0] == "objects")
    {
        frames = 0;
        foreach (GameObject o in Engine.Objects)
        {
            Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} ({1:0.##}, {2:0.##})", o.name, o.transform.position.x, o.transform.position.y));
        }
    }
    else
    {
        Console.WriteLine("? " + line);
        continue;
    }
    Run(frames, false);
}

// Runs the frames and prints the buttons of the last one.
static void Run(int frames, bool loaded)
{
    if (Host.Run(frames) || loaded)
    {
        Console.WriteLine("== " + Engine.Scene + " ==");
    }
    for (int i = 0; i < Engine.Buttons.Count; i++)
    {
        Console.WriteLine("[" + i + "] " + Engine.Buttons[i].label.Replace("\n", " / "));
    }
}

public static class Host
{
    // Runs the frames, then more until no coroutine runs (so a fade ends) and a newly loaded
    // scene has drawn. Tells whether a scene was loaded.
    public static bool Run(int frames)
    {
        bool loaded = false;
        bool justLoaded = false;
        for (int i = 0; i < frames || Engine.Running || justLoaded; i++)
        {
            justLoaded = Engine.Frame();
            loaded |= justLoaded;
        }
        return loaded;
    }
}
