// The start: registers the scenes (Scenes.cs) with the engine's stand-in, loads the menu and plays
// from typed commands, one a line, until the input ends or the game quits.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

// The flag reaches the street scene's GameController through Register. Registering has to come
// first, because the load looks a scene up among those registered.
Scenes.Register(args.Contains("--draw-nodes"));
// This only asks for the scene; it is built at the end of the next frame.
SceneManager.LoadScene(0);
// One frame runs (0.02 / 0.02 = 1), and the menu loads at its end, so the first command already
// finds the menu on screen.
Play.Run(Engine.DeltaTime);
string line;
// The loop ends when input runs out or when Application.Quit sets Quitting, for example through
// the Quit button.
while (!Engine.Quitting && (line = Console.ReadLine()) != null)
{
    // Repeated spaces make no empty words. A blank line gives zero words and is skipped without an
    // echo.
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length > 0)
    {
        Console.WriteLine($"[{Engine.SceneName} {Play.Clock:0.00} s] > {line}");
        if (!Play.Command(words))
        {
            Console.WriteLine($"Can't read: {line}");
        }
    }
}

static class Play
{
    private static int frames;
    private static string scene;

    /// <summary>Seconds since the scene on screen loaded.</summary>
    public static float Clock => frames * Engine.DeltaTime;

    /// <summary>
    /// Every word after the verb must parse as an invariant-culture float, so "0.5" reads the same
    /// on any machine. Only press and click skip this, because their word is a key or a name. An
    /// unknown verb, a wrong count or a bad number returns false. Example: "walk 1 0 2" holds
    /// Horizontal 1 and Vertical 0 for 100 frames.
    /// </summary>
    public static bool Command(string[] words)
    {
        float[] numbers = new float[words.Length - 1];
        for (int i = 1; i < words.Length; i++)
        {
            if (words[0] != "press" && words[0] != "click" && !float.TryParse(words[i], NumberStyles.Float, CultureInfo.InvariantCulture, out numbers[i - 1]))
            {
                return false;
            }
        }
        // The count is part of the case, so "wait 1 2" matches nothing and gives false.
        switch (words[0], numbers.Length)
        {
            case ("wait", 1):
                Run(numbers[0]);
                return true;
            case ("walk", 3):
                // Both axes are kept in [-1, 1], so "walk 3 -5 1" holds 1 and -1.
                Engine.Axes["Horizontal"] = Math.Clamp(numbers[0], -1, 1);
                Engine.Axes["Vertical"] = Math.Clamp(numbers[1], -1, 1);
                Run(numbers[2]);
                return true;
            case ("turn", 2):
                // Mouse X is passed through without a clamp.
                Engine.Axes["Mouse X"] = numbers[0];
                Run(numbers[1]);
                return true;
            // Only the key E is read. It is held for a single frame, then Run lets go of it.
            case ("press", 1) when words[1] == "E":
                Engine.KeysDown.Add(KeyCode.E);
                Run(Engine.DeltaTime);
                return true;
            case ("click", 1):
                // The first active object with that name and a Button is used.
                GameObject button = Engine.Objects.FirstOrDefault(o => o.name == words[1] && o.GetComponent<Button>() != null);
                if (button == null)
                {
                    Console.WriteLine($"No button {words[1]} on screen");
                }
                else
                {
                    // The handler runs at once, between frames, and no frame is run for it.
                    button.GetComponent<Button>().onClick();
                }
                return true;
            case ("look", 0):
                foreach (GameObject shown in Engine.Objects)
                {
                    Console.WriteLine($"  {shown.name} at {shown.transform.position} facing {shown.transform.eulerAngles.y:0}");
                }
                Console.WriteLine($"  lines drawn: {Engine.LinesDrawn}");
                return true;
        }
        return false;
    }

    /// <summary>
    /// Runs the frames of that many seconds, then lets go of what was held.
    /// </summary>
    public static void Run(float seconds)
    {
        // Seconds are rounded to whole frames: 1 s is 50 frames and 0.5 s is 25. The loop stops
        // early once Quitting is set.
        for (int i = 0; i < Math.Round(seconds / Engine.DeltaTime) && !Engine.Quitting; i++)
        {
            Engine.Frame();
            // A scene loads at the end of Frame, so the count goes back to 0 on the frame that
            // brought a new scene. Clock then counts from that load.
            frames = Engine.SceneName == scene ? frames + 1 : 0;
            scene = Engine.SceneName;
        }
        // Held input lasts only for this command's frames.
        Engine.Axes.Clear();
        Engine.KeysDown.Clear();
    }
}
