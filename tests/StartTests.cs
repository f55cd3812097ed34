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
        Assert.DoesNotContain("buttonSlot0", show);
        Assert.DoesNotContain("STDERR", output);
    }
}
