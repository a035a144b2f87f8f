using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The stand-in engine's state is global: one test at a time, each from a fresh world.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game as the host does, from its start and typed lines, and reads what is on screen.
/// </summary>
internal static class World
{
    private static StringWriter output;

    /// <summary>
    /// Starts the host and types the lines; returns all it printed.
    /// </summary>
    public static string Start(string what, SystemLanguage language, params string[] lines)
    {
        output = new StringWriter();
        System.Console.SetOut(output);
        Host.Start(what, language);
        Type(lines);
        return output.ToString();
    }

    /// <summary>
    /// Types more lines; returns what they printed.
    /// </summary>
    public static string Type(params string[] lines)
    {
        int before = output.ToString().Length;
        foreach (var line in lines)
        {
            Host.Command(line);
        }
        return output.ToString().Substring(before);
    }

    /// <summary>
    /// Taps each object and closes its pick-up popup.
    /// </summary>
    public static string[] PickUp(params string[] names)
    {
        return names.SelectMany(name => new[] { "tap " + name, "tap itemPopup" }).ToArray();
    }

    public static string Sprite(string name)
    {
        return GameObject.Find(name).GetComponent<Image>().sprite?.name;
    }

    public static Text Text(string name)
    {
        return GameObject.Find(name).GetComponent<Text>();
    }

    public static bool Shown(string name)
    {
        return GameObject.Find(name) != null;
    }

    public static bool Held(string itemTag)
    {
        return GameObject.FindGameObjectWithTag(itemTag) != null;
    }
}
