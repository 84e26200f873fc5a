using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the game as the example's host does, with its scene stand-ins, the frame loop, clicks and
// contacts, from PlayerPrefs as a saved game leaves them.
public abstract class Play
{
    protected Play()
    {
        PlayerPrefs.Path = Path.GetTempFileName();
        Random.Source = new Rolls(50);
        Input.SetAxis("Horizontal", 0);
        Input.SetAxis("Vertical", 0);
        Scenes.Register();
    }

    protected static MainController Main
    {
        get { return GameObject.Find("mainc").GetComponent<MainController>(); }
    }

    // A game saved on map 1 on that day and hour, with those events played.
    protected static void Save(int day, int hour, params int[] story)
    {
        PlayerPrefs.SetInt("sl2", day);
        PlayerPrefs.SetInt("sl5", hour);
        PlayerPrefs.SetString("sls1", Fields(200, story));
    }

    // n comma-separated fields, 1 at the indexes given and 0 elsewhere.
    protected static string Fields(int n, params int[] ones)
    {
        int[] values = new int[n];
        foreach (int i in ones)
        {
            values[i] = 1;
        }
        return string.Join(",", values);
    }

    protected static void Load(string scene)
    {
        Engine.Load(scene);
        Host.Run(1);
    }

    // All the labels of the last frame.
    protected static string Screen()
    {
        return string.Join("|", Engine.Buttons.Select(b => b.label));
    }

    // A button whose label is the text, or its first line.
    protected static bool Shown(string text)
    {
        return Find(text, 0) >= 0;
    }

    protected static int Count(string text)
    {
        return Engine.Buttons.Count(b => b.label == text || b.label.StartsWith(text + "\n"));
    }

    protected static void Press(string text, int nth = 0)
    {
        int i = Find(text, nth);
        Assert.True(i >= 0, "no button " + text + " in " + Screen());
        Engine.Click(i);
    }

    protected static void Click(string text, int nth = 0)
    {
        Press(text, nth);
        Host.Run(2);
    }

    // The battle log, which moves the turns on.
    protected static void Log()
    {
        Engine.Click(Engine.Buttons.ToList().FindIndex(b => b.rect.x == 200 && b.rect.y == 410));
        Host.Run(2);
    }

    // Clicks the log until the player's turn.
    protected static void Turn()
    {
        for (int i = 0; i < 10 && !Shown("標的を選んでください"); i++)
        {
            Log();
        }
    }

    protected static void Attack(int n)
    {
        Turn();
        Click("", n - 1);
    }

    protected static void Touch(string name)
    {
        GameObject.Find(name).SendMessage("OnCollisionEnter2D", new Collision2D(GameObject.Find("Player")));
        Host.Run(1);
    }

    protected static void Leave(string name)
    {
        GameObject.Find(name).SendMessage("OnTriggerExit2D", GameObject.Find("Player").GetComponent<Collider2D>());
        Host.Run(1);
    }

    static int Find(string text, int nth)
    {
        for (int i = 0; i < Engine.Buttons.Count; i++)
        {
            string label = Engine.Buttons[i].label;
            if ((label == text || label.StartsWith(text + "\n")) && nth-- == 0)
            {
                return i;
            }
        }
        return -1;
    }
}

// Random numbers that are always the same, within the bounds asked.
public class Rolls : System.Random
{
    readonly int roll;

    public Rolls(int roll)
    {
        this.roll = roll;
    }

    public override int Next(int minValue, int maxValue)
    {
        return System.Math.Clamp(roll, minValue, maxValue - 1);
    }
}
