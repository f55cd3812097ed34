/*
 * Drives the host process through the main menu with scripted input and checks the text blocks
 * printed by each "show". The first test creates a character in slot 0 with speedrun mode and
 * enters the game. A second run against the same data folder then deletes that save, declining
 * once before confirming. The second test seeds a finished perma-death save and a truncated save,
 * then checks that an empty name, the broken save and the finished save are each refused while the
 * menu stays usable.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

public class MainMenuTests
{
    // The blocks printed by each "show" of the run, in order (index 0 is what came before the first)
    static string[] shows(string outputIn)
    {
        // Splitting on the marker gives one more piece than there are shows, so three shows give
        // four entries and index 0 holds what was printed before the first.
        return outputIn.Split("--- show ---");
    }

    [Fact]
    public void mainMenu_CreateEnterDelete_ThroughHost()
    {
        string dir = cHostRun.newDataFolder();
        // The save for slot 0 is the file gameSave_0.json in the data folder, so its presence
        // tracks creation and deletion.
        string save = Path.Combine(dir, "gameSave_0.json");

        // Press start, dismiss the message with OK, pick empty slot 0, type a name and choose
        // speedrun. The first enterGame creates the save, and the second show sees the chosen-save
        // screen. The second enterGame loads the game for the third show.
        string[] s = shows(cHostRun.run(dir, "frames 10; key Space; frames 20; show; click message/buttonOK; frames 5; " +
            "click mainMenu/buttonSlot0; frames 10; click mainMenu/playerCreation/name; type Ada; frames 2; " +
            "click mainMenu/playerCreation/modeSpeedRun; click mainMenu/enterGame; frames 10; show; " +
            "click mainMenu/enterGame; frames 45; show"));
        Assert.Equal(4, s.Length);
        Assert.Contains("mainMenu/buttonSlot3/text: \"Empty\"", s[1]);
        Assert.Contains("mainMenu/exitGame/text: \"Exit\"", s[1]);
        Assert.Contains("GOG Galaxy: ", s[1]);
        Assert.Contains("now available to play!", s[1]);
        Assert.Contains("mainMenu/buttonSlot0/text: \"Ada\\nLevel 1\"", s[2]);
        Assert.Contains("mainMenu/enterGame/text: \"Enter Game\"", s[2]);
        // The Delete button is expected at alpha 0.70 on the chosen-save screen.
        Assert.Contains("mainMenu/deleteSave/text: \"Delete Game\" (alpha 0.70)", s[2]);
        // Once a slot is chosen, no other slot button is printed.
        Assert.DoesNotContain("buttonSlot1", s[2]);
        // Scene Game, run with the new save's speedrun mode
        Assert.Contains("speedrun/text:", s[3]);
        Assert.DoesNotContain("mainMenu/", s[3]);
        Assert.True(File.Exists(save));

        // Same folder, so slot 0 already holds the first run's save. The run deletes it, answers
        // No, deletes again, shows the question, then answers Yes.
        string output = cHostRun.run(dir, "frames 10; key Space; frames 20; show; click mainMenu/buttonSlot0; frames 10; " +
            "click mainMenu/deleteSave; frames 3; click message/buttonNo; frames 3; click mainMenu/deleteSave; frames 3; show; " +
            "click message/buttonYes; frames 10; show");
        s = shows(output);
        Assert.Equal(4, s.Length);
        Assert.Contains("mainMenu/buttonSlot0/text: \"Ada\\nLevel 1\"", s[1]);
        // The notice seen on the first run is expected to be absent when the folder is reused.
        Assert.DoesNotContain("now available to play!", s[1]);
        // NO left the chosen save, so Delete asks again
        Assert.Contains("message/text: \"" + cLanguage.GUI_MESSAGE_DELETEGAME + "\"", s[2]);
        Assert.Contains("mainMenu/buttonSlot0/text: \"Ada\\nLevel 1\"", s[2]);
        Assert.Contains("mainMenu/buttonSlot0/text: \"Empty\"", s[3]);
        Assert.Contains("mainMenu/buttonSlot1/text: \"Empty\"", s[3]);
        Assert.DoesNotContain("message/", s[3]);
        Assert.False(File.Exists(save));
        // cHostRun.run appends a "STDERR" section only when the process wrote to standard error,
        // so this requires the run to produce no error output.
        Assert.DoesNotContain("STDERR", output);
    }

    [Fact]
    public void mainMenu_Rules_EmptyNameAndFinishedPermaDeathRefused_BrokenSaveFallsBack()
    {
        string dir = cHostRun.newDataFolder();
        // Slot 1 holds a readable level 7 save whose perma-death run is marked complete, while
        // slot 2 holds JSON cut off after its first key.
        File.WriteAllText(Path.Combine(dir, "gameSave_1.json"), "{\"mPlayerData\":{\"mName\":\"Bo\",\"mLevel\":7},\"mPermaDeath_Complete\":true}");
        File.WriteAllText(Path.Combine(dir, "gameSave_2.json"), "{\"mPlayerData\":");

        // Four shows give five pieces: an empty-name attempt, the list after choosing the broken
        // slot 2, the refusal for slot 1, and the screen after that refusal is dismissed.
        string output = cHostRun.run(dir, "frames 10; key Space; frames 20; click message/buttonOK; frames 5; " +
            "click mainMenu/buttonSlot0; frames 10; click mainMenu/enterGame; frames 3; show; click message/buttonOK; key Escape; frames 10; " +
            "click mainMenu/buttonSlot2; frames 10; show; " +
            "click mainMenu/buttonSlot1; frames 10; click mainMenu/enterGame; frames 3; show; click message/buttonOK; frames 45; show");
        string[] s = shows(output);
        Assert.Equal(5, s.Length);

        // Empty name: the module's reason, creation stays, nothing written
        Assert.Contains("message/text: \"" + cLanguage.GUI_PLAYERCREATE_ERROR_CANNOT_CREATE_CHARACTER + "\\nPlease enter a name.\"", s[1]);
        Assert.Contains("mainMenu/playerCreation/name/text:", s[1]);
        // The refused creation must not write a save file for slot 0.
        Assert.False(File.Exists(Path.Combine(dir, "gameSave_0.json")));

        // Broken save: its slot stays taken, loading it fails back to the slot list
        Assert.Equal(2, output.Split("Load game save 2 failed!").Length - 1);
        Assert.Contains("mainMenu/buttonSlot2/text: \"Damaged Save\"", s[2]);
        Assert.Contains("mainMenu/buttonSlot0/text: \"Empty\"", s[2]);
        // With no enterGame button printed, the failed load has returned to the slot list rather
        // than the chosen-save screen.
        Assert.DoesNotContain("mainMenu/enterGame", s[2]);

        // Finished perma-death save: refused, the chosen-save screen stays
        Assert.Contains("This character has died on Permanent-Death Mode!", s[3]);
        Assert.Contains("mainMenu/buttonSlot1/text: \"Bo\\nLevel 7\"", s[4]);
        Assert.Contains("mainMenu/enterGame/text: \"Enter Game\"", s[4]);
        Assert.DoesNotContain("message/", s[4]);
    }
}
