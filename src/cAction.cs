/*
 * The constructor stores an ACTION_TYPE as an int, and execute dispatches on it; NONE and unknown
 * values do nothing. ENTER_GAME copies the speed-run settings from the current save and syncs the
 * item found flags from player entity 0 before loading the Game scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// A deferred request, run by the fade when the screen is black or by a message window's YES.
/// </summary>
public class cAction
{
    public enum ACTION_TYPE
    {
        NONE = 0,
        EXIT_APPLICATION = 1,
        ENTER_GAME = 20,
        DELETE_CURRENT_GAME = 21,
    }

    public int mType;

    public cAction(int typeIn)
    {
        mType = typeIn;
    }

    public void execute()
    {
        if (mType == (int)ACTION_TYPE.ENTER_GAME)
        {
            cGameSaveDataTQ gs = cGameSaveManager.mCurrentGameSave;
            cEntity e = cGameSaveManager.playerEntity_Get(0);
            if (gs != null)
            {
                // Speed-run mode is off when the save has no player data.
                cGameSettings.MODE_SPEEDRUN = gs.mPlayerData != null && gs.mPlayerData.mMode_SpeedRun;
                cGameSettings.SPEEDRUN_TIME_H = gs.mSpeedRunTime_H;
                cGameSettings.SPEEDRUN_TIME_M = gs.mSpeedRunTime_M;
                cGameSettings.SPEEDRUN_TIME_S = gs.mSpeedRunTime_S;
            }
            if (e != null)
            {
                DBItem.syncFromPlayerData(e.mPlayerData);
            }
            SceneManager.LoadScene("Game");
        }
        else if (mType == (int)ACTION_TYPE.DELETE_CURRENT_GAME)
        {
            if (cWindow_MainMenu_GameSaveSlots.mSpecificClassInstance != null)
            {
                cWindow_MainMenu_GameSaveSlots.mSpecificClassInstance.currentGame_Delete();
            }
        }
        else if (mType == (int)ACTION_TYPE.EXIT_APPLICATION)
        {
            Application.Quit();
        }
    }
}
