/*
 * Two short process tests: a fresh start shows the press-start screen without save slots, and a
 * keyboard mapping file moves the inventory key.
 */
using Xunit;

public class StartTests
{
    [Fact]
    public void start_MainMenuScene_ShowsPressStart()
    {
        string output = cHostRun.run(cHostRun.newDataFolder(), "frames 10; show");
        string show = cHostRun.lastShow(output);
        Assert.Contains("title: anim pressStart", show);
        Assert.Contains("mainMenu/appVersion: \"1.71\"", show);
        // Slot buttons are expected only after start is pressed.
        Assert.DoesNotContain("buttonSlot0", show);
        Assert.DoesNotContain("STDERR", output);
    }
}

public class KeyboardRemapTests
{
    [Fact]
    public void keyboardRemap_MappingFile_MovesInGameKey()
    {
        string dir = cHostRun.newDataFolder();
        System.IO.File.WriteAllText(System.IO.Path.Combine(dir, "keyboardMapping.txt"), "Inventory=B\n");
        string output = cHostRun.run(dir, cHostRun.CREATE_ADA + "; click mainMenu/enterGame; frames 60; key I; frames 5; show; key B; frames 5; show");
        string[] shows = output.Split("--- show ---");
        Assert.DoesNotContain("inventory/title", shows[1]);
        Assert.Contains("inventory/title", shows[2]);
    }
}
