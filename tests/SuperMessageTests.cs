/*
 * Covers the console notice for a lost main joypad. The process test plugs in the pad to start,
 * enters the game, opens the inventory and pulls the pad. Plugging it back in must close the
 * notice and leave the inventory up. The unit test sets Application.platform and Time.deltaTime
 * directly and checks that a PC request shows nothing. It also checks that on a console the game
 * timer stops while the notice is shown and runs again once it is closed.
 */
using TMPro;
using UnityEngine;
using Xunit;

public class SuperMessageTests
{
    [Fact]
    public void lostJoypad_ConsolePullShowsNotice_ReturnClosesAndPicksButton()
    {
        // The pad is plugged in once the press-start screen is up, as a console player may do.
        string create = cHostRun.CREATE_ADA.Replace("key Space; ", "pad 1 on; frames 5; pad 1 button 0; ");
        string output = cHostRun.run(cHostRun.newDataFolder(), create + "; click mainMenu/enterGame; frames 40; key I; frames 5; " +
            "pad 1 off; frames 5; show; pad 1 on; frames 5; show", "--platform", "PS4");
        string[] s = output.Split("--- show ---");
        Assert.Equal(3, s.Length);
        // The printed text shows line breaks as a literal backslash-n, so the expected text is
        // escaped the same way.
        string text = cLanguage.SUPERMESSAGE___MAIN_PLAYER_LOST_JOYPAD___DEFAULT.Replace("\n", "\\n");
        Assert.Contains("superMessage/text: \"" + text + "\"", s[1]);
        Assert.DoesNotContain("superMessage/", s[2]);
        Assert.Contains("inventory/title", s[2]);
        Assert.Contains("LOOKING FOR NEW!! has one=True", output);
        Assert.DoesNotContain("STDERR", output);
    }

    [Fact]
    public void request_ConsolePausesGameTimerWhileShown_PCShowsNothing()
    {
        RuntimePlatform platform = Application.platform;
        GameObject g = new GameObject("superMessage");
        cWindow_SuperMessage w = g.AddComponent<cWindow_SuperMessage>();
        w.mTextMain = new GameObject("text").AddComponent<TextMeshProUGUI>();
        // One host frame of deltaTime lets updateManual advance the timer, so an unchanged time
        // shows the pause.
        Time.deltaTime = cHost.FRAME_TIME;
        try
        {
            Application.platform = RuntimePlatform.LinuxPlayer;
            cWindow_SuperMessage.request(cWindow_SuperMessage.TYPE_MAINPLAYER_LOSTJOYPAD);
            Assert.False(w.mIsActive);

            Application.platform = RuntimePlatform.PS4;
            cWindow_SuperMessage.request(cWindow_SuperMessage.TYPE_MAINPLAYER_LOSTJOYPAD);
            Assert.True(w.mIsActive);
            float t = cGameTimer.mGameTime;
            cGameTimer.updateManual();
            Assert.Equal(t, cGameTimer.mGameTime);

            // Closing the notice must let the next update move the timer past t.
            w.setActive(false, true);
            cGameTimer.updateManual();
            Assert.True(cGameTimer.mGameTime > t);
        }
        finally
        {
            Object.Destroy(w.mTextMain.gameObject);
            Object.Destroy(g);
            // The platform is a static setting, so it is restored for the tests that follow.
            Application.platform = platform;
        }
    }
}
