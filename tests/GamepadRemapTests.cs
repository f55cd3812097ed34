/*
 * Drives the gamepad remap window through scripted host runs and checks both the text printed
 * between show markers and the binary mapping file left in the data folder. Most runs start from
 * OPEN, which attaches pad 1, passes the start message and opens the window from the options menu.
 * readMapping turns the saved file into one line so a whole mapping is compared at once, and
 * writeCollection builds such files by hand for the load test. The last test calls the component
 * directly instead of through the host.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class GamepadRemapTests
{
    const string OPEN = "frames 10; pad 1 on; frames 2; key Space; frames 20; click message/buttonOK; frames 5; " +
        "click mainMenu/options; frames 5; click options/buttonGamepadRemap";
    const string FILE = "defaultControllerMapping.txt";
    /// <summary>
    /// Eighteen E joined by spaces: the text readMapping gives for a collection whose entries are
    /// all empty.
    /// </summary>
    static readonly string EMPTY18 = string.Join(" ", Enumerable.Repeat("E", 18));

    //"v<version> | <player one> | <player two>": each entry a button index, an axis and its sign, or E
    static string readMapping(string dirIn)
    {
        using (BinaryReader r = new BinaryReader(File.OpenRead(Path.Combine(dirIn, FILE))))
        {
            // One int version opens the file; each collection after it is a count and then that
            // many entries, so reading runs until the stream ends rather than for a fixed number
            // of collections.
            string s = "v" + r.ReadInt32();
            while (r.BaseStream.Position < r.BaseStream.Length)
            {
                int n = r.ReadInt32();
                s += " |";
                for (int i = 0; i < n; i++)
                {
                    // Read order per entry: axis name, sign (true gives +), button, empty flag,
                    // button flag. Empty wins over button, and an axis name loses its core prefix,
                    // so core axis 3 positive prints a3+.
                    string axis = r.ReadString() + (r.ReadBoolean() ? "+" : "-");
                    int button = r.ReadInt32();
                    bool empty = r.ReadBoolean(), isButton = r.ReadBoolean();
                    s += " " + (empty ? "E" : isButton ? button.ToString() : axis.Replace("JoypadCore_1_Axis_", "a"));
                }
            }
            return s;
        }
    }

    static void writeCollection(BinaryWriter w, int aIn, int bIn)
    {
        w.Write(18);
        for (int i = 0; i < 18; i++)
        {
            // Same layout readMapping parses: entries 0 and 1 are buttons aIn and bIn, the other
            // sixteen are flagged empty with button -1, so writeCollection(w, 1, 0) reads back as
            // 1 0 and sixteen E.
            w.Write(""); w.Write(true); w.Write(i == 0 ? aIn : i == 1 ? bIn : -1); w.Write(i > 1); w.Write(i < 2);
        }
    }

    [Fact]
    public void remap_EachEntryThroughWindow_SavesFileAndPadDrivesMenus()
    {
        string dir = cHostRun.newDataFolder();
        string lines = OPEN + "; frames 1; show; frames 15; pad 1 button 1; frames 8; pad 1 button 0; frames 8";
        // Fifteen frames after the first show, buttons 1, 0 and then 2 to 13 are pressed 8 frames
        // apart, one entry each.
        for (int b = 2; b < 14; b++) lines += "; pad 1 button " + b + "; frames 8";
        // Each axis is pushed and released to 0 before the next, giving the last four entries a1+
        // a2- a4+ a5-.
        foreach (string a in new[] { "1 1", "2 -1", "4 1", "5 -1" }) lines += "; pad 1 axis " + a + "; frames 1; pad 1 axis " + a.Split(' ')[0] + " 0; frames 8";
        string output = cHostRun.run(dir, lines + "; show; pad 1 button 1; frames 10; show; pad 1 button 0; frames 10; show");

        // shows[0] is the text before the first marker, so shows[1] is the first prompt; shows[3]
        // and shows[4] prove button 1 now confirms into Create Character and button 0 returns to
        // the slot list.
        string[] shows = output.Split("--- show ---");
        Assert.Contains("gamepadRemap/text: \"Press 'A'\"", shows[1]);
        Assert.Contains("gamepadRemap/highlightA: [highlightA]", shows[1]);
        Assert.DoesNotContain("gamepadRemap/", shows[2]);
        Assert.Equal("v2 | 1 0 2 3 4 5 6 7 8 9 10 11 12 13 a1+ a2- a4+ a5- | " + EMPTY18, readMapping(dir));
        Assert.Contains("Create Character", shows[3]);
        Assert.Contains("mainMenu/buttonSlot1/text", shows[4]);
        Assert.DoesNotContain("Create Character", shows[4]);
    }

    [Fact]
    public void remap_DelayAxisGateAndClose_IgnoreEarlyOrHeldInputAndKeepMapping()
    {
        string dir = cHostRun.newDataFolder();
        // Button 5 comes one frame after opening and button 1 while axis 3 rests at 0.3, yet the
        // prompt stays on 'A'; once axis 3 is back at 0, button 1 and then axis 4 at 0.6 move it
        // on to 'X'. Closing writes no file.
        string output = cHostRun.run(dir, OPEN + "; pad 1 button 5; frames 1; pad 1 axis 3 0.3; frames 20; pad 1 button 1; frames 2; show; " +
            "pad 1 axis 3 0; frames 2; pad 1 button 1; frames 8; pad 1 axis 4 0.6; frames 15; show; " +
            "click gamepadRemap/buttonClose; frames 3; pad 1 axis 4 0; pad 1 button 0; frames 5; show");

        string[] shows = output.Split("--- show ---");
        Assert.Contains("gamepadRemap/text: \"Press 'A'\"", shows[1]);
        Assert.Contains("gamepadRemap/text: \"Press 'X'\"", shows[2]);
        Assert.DoesNotContain("gamepadRemap/", shows[3]);
        Assert.Contains("Create Character", shows[3]);
        Assert.False(File.Exists(Path.Combine(dir, FILE)));
    }

    [Fact]
    public void remap_SkipEveryEntry_SavesEmptyMappingAndPadDoesNothing()
    {
        string dir = cHostRun.newDataFolder();
        // The XboxOne preset is saved first, so the all-E file after eighteen skips shows a full
        // mapping overwritten.
        string lines = OPEN + "; frames 16; click gamepadRemap/presets/buttonPresetXboxOne; frames 5; click mainMenu/options; frames 5; " +
            "click options/buttonGamepadRemap; frames 8";
        for (int i = 0; i < 18; i++) lines += "; frames 8; click gamepadRemap/buttonSkip";
        string show = cHostRun.lastShow(cHostRun.run(dir, lines + "; frames 5; pad 1 button 0; frames 5; show"));

        Assert.Equal("v2 | " + EMPTY18 + " | " + EMPTY18, readMapping(dir));
        Assert.DoesNotContain("gamepadRemap/", show);
        Assert.DoesNotContain("Create Character", show);
    }

    [Fact]
    public void remap_PresetPerPlatform_FillsAllEntriesOrReportsNoPad()
    {
        string preset = "; frames 16; click gamepadRemap/presets/buttonPreset";
        string dir = cHostRun.newDataFolder();
        // Without pad 1 on, the PS4 preset brings the no-controller message; after the pad joins,
        // the XboxOne preset is what the file holds.
        string output = cHostRun.run(dir, OPEN.Replace("pad 1 on; ", "") + preset + "PS4; frames 5; show; click message/buttonOK; pad 1 on; frames 2; " +
            "click mainMenu/options; frames 5; click options/buttonGamepadRemap" + preset + "XboxOne; frames 5; show");
        Assert.Contains("message/text: \"No controller was found.", output.Split("--- show ---")[1]);
        Assert.DoesNotContain("gamepadRemap/", cHostRun.lastShow(output));
        Assert.Equal("v2 | 0 1 2 3 7 6 4 a3+ 5 a6+ a8- a8+ a7- a7+ a1+ a2- a4+ a5- | " + EMPTY18, readMapping(dir));

        dir = cHostRun.newDataFolder();
        // The same PS4 preset saves other numbers under Android and WindowsPlayer; on
        // WindowsPlayer it is applied in game from options opened with key O, and the journal then
        // shows PS4 button art.
        string show = cHostRun.lastShow(cHostRun.run(dir, OPEN + preset + "PS4; frames 5; show", "--platform", "Android"));
        Assert.Contains("on Android may experience some lag", show);
        Assert.Equal("v2 | 1 13 0 2 7 8 3 4 14 5 a6- a6+ a5- a5+ a1+ a2- a14+ a15- | " + EMPTY18, readMapping(dir));

        dir = cHostRun.newDataFolder();
        show = cHostRun.lastShow(cHostRun.run(dir, "pad 1 on; " + cHostRun.CREATE_ADA + "; click mainMenu/enterGame; frames 40; key O; frames 5; " +
            "click options/buttonGamepadRemap" + preset + "PS4; frames 5; key J; frames 5; show", "--platform", "WindowsPlayer"));
        Assert.Contains("journal/keyPageL: [buttonIcon_PS4_L1_Shadow]", show);
        Assert.Equal("v2 | 1 2 0 3 9 13 4 6 5 7 a8+ a8- a7- a7+ a1+ a2- a3+ a6- | " + EMPTY18, readMapping(dir));
    }

    [Fact]
    public void remap_LoadVersion1And2_AppliedWhenPadJoins()
    {
        // Both versions carry the same two collections; after the pad joins, button 1 confirms as
        // entry 0 says, and the file is written back as v2 with player two kept only from version
        // 2.
        foreach (int version in new[] { 1, 2 })
        {
            string dir = cHostRun.newDataFolder();
            using (BinaryWriter w = new BinaryWriter(File.Create(Path.Combine(dir, FILE))))
            {
                w.Write(version);
                writeCollection(w, 1, 0);
                writeCollection(w, 0, 1);
            }
            string show = cHostRun.lastShow(cHostRun.run(dir, "frames 10; pad 1 on; frames 2; key Space; frames 20; click message/buttonOK; frames 5; " +
                "pad 1 button 3; frames 5; pad 1 button 1; frames 5; show"));

            string p1 = "1 0 " + string.Join(" ", Enumerable.Repeat("E", 16));
            // p1.Substring(4) drops the leading "1 0 ", so version 2 expects 0 1 then sixteen E
            // for player two.
            Assert.Equal("v2 | " + p1 + " | " + (version == 1 ? EMPTY18 : "0 1 " + p1.Substring(4)), readMapping(dir));
            Assert.Contains("Create Character", show);
        }
    }

    //Unit level: the host names only core axes, so a name without that prefix comes from a mapping file.
    [Fact]
    public void replaceJoypadIndex_NameWithoutCorePrefix_KeepsAxisNumber()
    {
        cWindow_GamepadRemap remap = new GameObject("gamepadRemap").AddComponent<cWindow_GamepadRemap>();
        // Joy1Axis3 with device 1 becomes Joy2Axis3: the joypad number changes and axis 3 stays.
        Assert.Equal("Joy2Axis3", remap.detection_Apply_ReplaceJoypadIndex("Joy1Axis3", new cJoypadDevice(1)));
    }
}
