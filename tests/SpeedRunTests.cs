using System;
using Xunit;

public class SpeedRunTests
{
    static string[] shows(string outputIn)
    {
        return outputIn.Split("--- show ---");
    }

    [Fact]
    public void speedRun_GameCountsFramesIntoMinutesAndHours_NoModeShowsNoTimer()
    {
        // Scene Game starts 30 frames after entering; its first frame counts 1/30 s. The last step
        // is half a second past the hour's minute, as float seconds drift a little over an hour.
        string create = cHostRun.CREATE_ADA.Replace("type Ada; frames 2; ", "type Ada; frames 2; click mainMenu/playerCreation/modeSpeedRun; frames 2; ");
        string output = cHostRun.run(cHostRun.newDataFolder(), create + "; click mainMenu/enterGame; frames 30; show; frames 1800; show; frames 108015; show");
        string[] s = shows(output);
        Assert.Equal(4, s.Length);
        Assert.Contains("speedrun/text: \"Speedrun v1\\n00:00:00\"", s[1]);
        Assert.Contains("speedrun/text: \"Speedrun v1\\n00:01:00\"", s[2]);
        Assert.Contains("speedrun/text: \"Speedrun v1\\n01:01:00\"", s[3]);
        Assert.DoesNotContain("STDERR", output);

        output = cHostRun.run(cHostRun.newDataFolder(), cHostRun.CREATE_ADA + "; click mainMenu/enterGame; frames 30; show; frames 60; show");
        Assert.Equal(3, shows(output).Length);
        Assert.DoesNotContain("speedrun/", output);
        Assert.DoesNotContain("mainMenu/", cHostRun.lastShow(output));
    }
}
