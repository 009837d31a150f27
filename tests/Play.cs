using System;
using System.IO;
using System.Linq;
using System.Reflection;
using PathFinding;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the example's scenes as the start does: input, frames, and what they print.
/// </summary>
static class Play
{
    /// <summary>
    /// Loads the scene as a new run of the game would, with a new grid: GenerateGrid keeps its
    /// instance in a static field, as in Unity.
    /// </summary>
    public static string Load(int buildIndex, bool drawNodes = false)
    {
        Scenes.Register(drawNodes);
        SceneManager.LoadScene(buildIndex);
        string printed = Run(Engine.DeltaTime);
        typeof(GenerateGrid).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        return printed + Run(Engine.DeltaTime);
    }

    /// <summary>
    /// Runs that many seconds of frames with the axes held, and gives what they printed.
    /// </summary>
    public static string Run(float seconds, float horizontal = 0, float vertical = 0, float mouseX = 0)
    {
        TextWriter console = Console.Out;
        StringWriter printed = new StringWriter();
        Console.SetOut(printed);
        Engine.Axes["Horizontal"] = horizontal;
        Engine.Axes["Vertical"] = vertical;
        Engine.Axes["Mouse X"] = mouseX;
        try
        {
            for (int i = 0; i < Math.Round(seconds / Engine.DeltaTime); i++)
            {
                Engine.Frame();
            }
        }
        finally
        {
            Console.SetOut(console);
            Engine.Axes.Clear();
            Engine.KeysDown.Clear();
        }
        return printed.ToString();
    }

    public static string PressE()
    {
        Engine.KeysDown.Add(KeyCode.E);
        return Run(Engine.DeltaTime);
    }

    public static T Get<T>(string name) => Engine.Objects.First(o => o.name == name).GetComponent<T>();

    public static bool Shown(string name) => Engine.Objects.Any(o => o.name == name);
}
