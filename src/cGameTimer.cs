/*
 * Accumulates game time from Time.deltaTime, and only does so when updateManual is called once per
 * frame. The time stops growing while any pause flag is true.
 */
using UnityEngine;

/// <summary>
/// The game's clock. It stands still while any pause condition is set.
/// </summary>
public static class cGameTimer
{
    public const int PAUSECONDITION_SUPER_MESAGE = 0;
    public const int PAUSECONDITION_GUI_CONTROLLER_REMAPPING = 1;

    /// <summary>
    /// One flag per PAUSECONDITION_ constant. Any other index throws IndexOutOfRangeException in
    /// setPauseCondition.
    /// </summary>
    static bool[] mPauseConditions = new bool[2];
    public static float mGameTime;

    public static void setPauseCondition(int conditionIn, bool valIn)
    {
        mPauseConditions[conditionIn] = valIn;
    }

    public static bool isPaused()
    {
        for (int i = 0; i < mPauseConditions.Length; i++)
        {
            if (mPauseConditions[i]) { return true; }
        }
        return false;
    }

    public static void updateManual()
    {
        if (!isPaused())
        {
            mGameTime += Time.deltaTime;
        }
    }
}
