/// <summary>
/// Clears what a game in progress leaves behind, before another game is chosen.
/// </summary>
public class cResetManager
{
    public static void reset_PrepareForNewGame()
    {
        cGameSettings.SPEEDRUN_TIME_H = 0;
        cGameSettings.SPEEDRUN_TIME_M = 0;
        cGameSettings.SPEEDRUN_TIME_S = 0;
        cGameSettings.MODE_SPEEDRUN = false;

        cGameSaveManager.mPlayerEntity = null;
        if (cPlayer.mStaticContainer == null) return;
        for (int i = 0; i < cPlayer.mStaticContainer.Length; i++)
        {
            cPlayer.mStaticContainer[i].mCurrentlyControllingEntity = null;
        }
    }
}
