// The host does the Unity player's part: it sets up the platform and the data folder, builds the
// scenes (cHostScenes), runs the frame loop at a fixed step, turns the lines read from standard
// input into the engine's input state, and prints the visible UI on "show" in place of a renderer.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;
using Spine.Unity;

public static class cHost
{
    /// <summary>
    /// Fixed step of one thirtieth of a second; Main copies it into Time.deltaTime, so each frame
    /// advances engine time by exactly this much whatever the wall clock does.
    /// </summary>
    public const float FRAME_TIME = 1f / 30f;

    static int Main(string[] args)
    {
        string platformName = "LinuxPlayer";
        string dataDir = Path.Combine(Directory.GetCurrentDirectory(), "data");
        // Every option takes a value, so each pass consumes two arguments; for example "--data
        // out" sets dataDir and the loop resumes after "out".
        for (int i = 0; i < args.Length; i++)
        {
            if (i + 1 >= args.Length) return usage("missing value for " + args[i]);
            if (args[i] == "--platform") platformName = args[++i];
            else if (args[i] == "--device-model") SystemInfo.deviceModel = args[++i];
            else if (args[i] == "--data") dataDir = args[++i];
            else return usage("unknown option " + args[i]);
        }

        // The short names gain the "Player" suffix, so "--platform Linux" parses as LinuxPlayer.
        if (platformName == "Linux" || platformName == "Windows" || platformName == "OSX") platformName += "Player";
        RuntimePlatform platform;
        // Enum.TryParse also accepts numeric text, which IsDefined and the leading-digit test turn
        // away; an empty name fails TryParse first, so platformName[0] is never read on it.
        if (!Enum.TryParse(platformName, true, out platform) || !Enum.IsDefined(platform) || char.IsDigit(platformName[0]))
        {
            return usage("unknown platform " + platformName);
        }
        Application.platform = platform;
        // The folder is made absolute and created before it becomes persistentDataPath, so later
        // saves find it even when the working directory changes.
        dataDir = Path.GetFullPath(dataDir);
        Directory.CreateDirectory(dataDir);
        Application.persistentDataPath = dataDir;
        Time.deltaTime = FRAME_TIME;

        // From here on SceneManager.LoadScene reaches cHostScenes.build, while the first scene,
        // MainMenu, is built directly below before any input is read.
        SceneManager.sceneBuilder = cHostScenes.build;
        StandInEngine.beginSceneLoad();
        cHostScenes.build("MainMenu");
        StandInEngine.endSceneLoad();

        string line;
        // Input ends at end of stream or once the game asks to quit; the exit code is 0 either
        // way.
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            // Without the trim, lines with Windows line endings would keep a trailing '\r' on the
            // last word, and "quit" or "show" would not match.
            if (!command(line.TrimEnd('\r'))) break;
        }
        return 0;
    }

    static int usage(string errorIn)
    {
        Console.Error.WriteLine(errorIn);
        Console.Error.WriteLine("usage: Host [--platform NAME] [--device-model TEXT] [--data DIR] < input");
        // Exit code 2 marks bad command-line arguments.
        return 2;
    }

    static void frame()
    {
        StandInEngine.runFrame();
        // Input.endFrame runs only after runFrame, so state set by a command is in place for the
        // whole of that one frame.
        Input.endFrame();
    }

    /// <summary>
    /// Runs one input line; false on quit.
    /// </summary>
    static bool command(string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A blank line does nothing and advances no frame.
        if (w.Length == 0) return true;
        int n, b;
        float v;
        GameObject g;
        KeyCode k;

        if (w[0] == "quit" && w.Length == 1) return false;
        if (w[0] == "show" && w.Length == 1) { show(); return true; }
        // "frames 0" runs nothing, and a quit during the run stops it early; a count that is not a
        // non-negative number falls through to "unknown".
        if (w[0] == "frames" && w.Length == 2 && int.TryParse(w[1], out n) && n >= 0)
        {
            for (int i = 0; i < n && !Application.quitRequested; i++) frame();
            return true;
        }
        if (w[0] == "type" && w.Length >= 2)
        {
            // The text is everything after "type" and one space, taken as typed, so "type hello
            // world" sets "hello world" with its inner spaces kept.
            Input.inputString = line.Substring(line.IndexOf("type", StringComparison.Ordinal) + 5);
        }
        else if (w[0] == "key" && w.Length == 2 && !char.IsDigit(w[1][0]) && w[1][0] != '-' && Enum.TryParse(w[1], true, out k) && Enum.IsDefined(k))
        {
            Input.setKeyDown(k);
        }
        else if ((w[0] == "mouse" || w[0] == "click") && w.Length == 2)
        {
            g = find(w[1]);
            if (g == null) { Console.WriteLine("not found: " + w[1]); return true; }
            // The pointer moves to the object's world position; "click" also presses button 0
            // there. An unknown path prints "not found" and uses no frame.
            Input.mousePosition = g.transform.position;
            if (w[0] == "click") Input.setMouseButtonDown(0);
        }
        else if (w[0] == "pad" && w.Length >= 3 && int.TryParse(w[1], out n) && n >= 1 && n <= cInputManagerButton.JOYPAD_TOTAL)
        {
            if (w.Length == 3 && (w[2] == "on" || w[2] == "off"))
            {
                // A non-empty name marks the pad as connected, and an empty one as gone; for
                // example "pad 2 on" sets "Joypad 2" at index 1.
                Input.setJoystickName(n - 1, (w[2] == "on") ? "Joypad " + n : "");
            }
            else if (w.Length == 4 && w[2] == "button" && int.TryParse(w[3], out b) && b >= 0 && b < cInputManagerButton.JOYPAD_BUTTON_TOTAL)
            {
                Input.setKeyDown(cInputManagerButton.getJoypadKeyCode(n - 1, b));
            }
            else if (w.Length == 5 && w[2] == "axis" && int.TryParse(w[3], out b) && b >= 0
                && float.TryParse(w[4], NumberStyles.Float, CultureInfo.InvariantCulture, out v))
            {
                Input.setAxis(cInputManagerButton.getAxisName(n - 1, b), v);
            }
            else { Console.WriteLine("unknown: " + line); return true; }
        }
        else { Console.WriteLine("unknown: " + line); return true; }

        // Each accepted input command advances exactly one frame; unknown lines return before this
        // and advance none.
        frame();
        return true;
    }

    /// <summary>
    /// An object by its path from a root object, inactive ones included.
    /// </summary>
    static GameObject find(string pathIn)
    {
        // The part before the first '/' names a root object, and the rest is a path below it for
        // Transform.Find, as in "mainMenu/playerCreation/name".
        string[] parts = pathIn.Split('/', 2);
        foreach (GameObject g in StandInEngine.allGameObjects())
        {
            // If a root matches but its child path does not, the search goes on to any later root
            // with the same name.
            if (g.transform.parent != null || g.name != parts[0]) continue;
            if (parts.Length == 1) return g;
            Transform t = g.transform.Find(parts[1]);
            if (t) return t.gameObject;
        }
        return null;
    }

    static string path(Transform t)
    {
        // Builds the same root-first, '/'-joined form that find reads, so a path printed by show
        // can be fed back to click.
        return (t.parent == null) ? t.name : path(t.parent) + "/" + t.name;
    }

    static float alpha(Transform t)
    {
        float a = 1f;
        // Multiplies the CanvasGroup alphas of the object and every ancestor; 0.5 on the object
        // and 0.5 on its parent give 0.25.
        for (; t != null; t = t.parent)
        {
            CanvasGroup cg = t.GetComponent<CanvasGroup>();
            if (cg) a *= cg.alpha;
        }
        return a;
    }

    /// <summary>
    /// The renderer's stand-in: every visible text, sprite and skeleton animation, in creation order.
    /// </summary>
    static void show()
    {
        Console.WriteLine("--- show ---");
        foreach (GameObject g in StandInEngine.allGameObjects())
        {
            if (!g.activeInHierarchy) continue;
            float a = alpha(g.transform);
            // Nearly invisible objects are left out, and the alpha is printed only when noticeably
            // below 1, as in " (alpha 0.25)".
            if (a <= 0.01f) continue;
            string suffix = (a < 0.99f) ? " (alpha " + a.ToString("0.00", CultureInfo.InvariantCulture) + ")" : "";
            string p = path(g.transform);

            // One object can print up to three lines: its text, its image and its skeleton, in
            // that order.
            TextMeshProUGUI text = g.GetComponent<TextMeshProUGUI>();
            if (text && text.enabled) Console.WriteLine(p + ": \"" + oneLine(text.text) + "\"" + suffix);
            Image img = g.GetComponent<Image>();
            // Images without a sprite are skipped, so image slots the scene builder leaves empty
            // appear only once a sprite is assigned.
            if (img && img.enabled && img.sprite) Console.WriteLine(p + ": [" + img.sprite.name + "]" + suffix);
            SkeletonGraphic skeleton = g.GetComponent<SkeletonGraphic>();
            if (skeleton && skeleton.enabled)
            {
                // Only track 0 is reported; "(none)" means nothing is playing on it.
                Spine.TrackEntry entry = skeleton.AnimationState.GetCurrent(0);
                Console.WriteLine(p + ": anim " + ((entry != null) ? entry.Animation.Name : "(none)") + suffix);
            }
        }
    }

    //A text stays on its line: line breaks are shown as \n
    static string oneLine(string s)
    {
        if (s == null) return "";
        // Carriage returns are dropped before newlines become a literal backslash-n, so "a\r\nb"
        // prints as a\nb.
        return s.Replace("\r", "").Replace("\n", "\\n");
    }
}
