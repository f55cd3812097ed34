/*
 * Tracks which of the four joypad slots are plugged in and binds free pads to players. Each frame
 * updateManual checks the joystick names for plug and unplug changes and updates the detected
 * pads. It then either feeds the remap window or lets unassigned pads join. The pairing between a
 * pad's mAssignedPlayer and that player's wrapper mJoypadDevice is kept one-to-one by
 * setJoypad_BeingUsed and setJoypad_NotBeingUsed. init must run first; until then the array is
 * null and the methods return early.
 */
using UnityEngine;

/// <summary>
/// Keeps the four joypad slots: which pads are plugged in, and which player each one belongs to.
/// </summary>
public static class cJoypadDeviceAssigner
{
    public const int JOYPAD_TOTAL = 4;

    public static cJoypadDevice[] mJoypadDeviceArray;

    public static void init()
    {
        mJoypadDeviceArray = new cJoypadDevice[JOYPAD_TOTAL];
        for (int i = 0; i < mJoypadDeviceArray.Length; i++)
        {
            mJoypadDeviceArray[i] = new cJoypadDevice(i);
        }
    }

    public static void updateManual()
    {
        if (mJoypadDeviceArray == null) return;

        // Entry i is taken as slot i. A missing or empty name counts as unplugged.
        string[] names = Input.GetJoystickNames();
        for (int i = 0; i < mJoypadDeviceArray.Length; i++)
        {
            cJoypadDevice jd = mJoypadDeviceArray[i];
            bool isPluggedIn = names != null && i < names.Length && !string.IsNullOrEmpty(names[i]);
            // Only changes of state act, so the log line and the notice happen once per plug or
            // unplug.
            if (isPluggedIn && !jd.mIsActive_HasBeenDetected)
            {
                jd.mIsActive_HasBeenDetected = true;
                cUtil.log("Joypad plugged in: " + (i + 1) + " " + names[i]);
                joypad_NotifyPluggedIn(jd);
            }
            else if (!isPluggedIn && jd.mIsActive_HasBeenDetected)
            {
                jd.mIsActive_HasBeenDetected = false;
                cUtil.log("Joypad pulled out: " + (i + 1));
                joypad_NotifyPulledOut(jd);
            }
            // Only detected pads get their buttons updated.
            if (jd.mIsActive_HasBeenDetected)
            {
                jd.updateManual();
            }
        }

        // While a remap runs, no pad can join for that frame.
        if (cWindow_GamepadRemap.isRemapping())
        {
            // The remapping player's pad only feeds the remap; nobody joins meanwhile.
            cWindow_GamepadRemap remap = cWindow_GamepadRemap.mSpecificClassInstance;
            if (remap.mTargetPlayer != null)
            {
                cJoypadDevice jd = cWindow_GamepadRemap.resolveJoypadDevice(remap.mTargetPlayer);
                if (jd != null)
                {
                    remap.detectButtonPressAndAssign(jd.mJoypadIndexID);
                }
            }
            return;
        }

        for (int i = 0; i < mJoypadDeviceArray.Length; i++)
        {
            cJoypadDevice jd = mJoypadDeviceArray[i];
            // Only detected pads with no player are tried.
            if (!jd.mIsActive_HasBeenDetected || jd.mAssignedPlayer != null) continue;

            int buttonIndex;
            // A pad joins only on a press reported here; buttonIndex is not used afterwards.
            if (!cInputManagerButton.getHardcodedJoypadBools_ForDetection(jd.mJoypadIndexID, out buttonIndex)) continue;

            cWindow_MainMenu_GameSaveSlots mainMenu = cWindow_MainMenu_GameSaveSlots.mSpecificClassInstance;
            cPlayer p = cPlayer.getMainPlayer();
            // On the press start screen the main menu decides. Otherwise the pad goes only to a
            // main player that has no pad, and in any other case it stays free.
            if (cWindow_MainMenu_GameSaveSlots.isOnPressStart_AndReadyToRecieveClicks())
            {
                mainMenu.joypad_RequestJoin(jd);
            }
            else if (p != null && p.mInputManager_Mem.mJoypadWrapper.mJoypadDevice == null)
            {
                setJoypad_BeingUsed(jd, p);
                if (mainMenu != null)
                {
                    mainMenu.joypad_NotifyMainPlayerJoined(p, jd);
                }
            }

            // The join notice runs only if one of the branches above actually assigned a player.
            if (jd.mAssignedPlayer != null)
            {
                joypad_NotifyJoined(jd);
            }
        }
    }

    static void joypad_NotifyPluggedIn(cJoypadDevice jd)
    {
        // On console a pad plugged in goes to the main player when it has none; on press start the
        // pad's press chooses the main player instead.
        if (!cUtil.isConsole()) return;
        cWindow_MainMenu_GameSaveSlots mainMenu = cWindow_MainMenu_GameSaveSlots.mSpecificClassInstance;
        // On press start the pad is left free, so its press can choose the main player.
        if (mainMenu != null && mainMenu.mCurrentState == cWindow_MainMenu_GameSaveSlots.STATE_PRESS_START) return;
        cPlayer p = cPlayer.getMainPlayer();
        if (p != null && p.mInputManager_Mem.mJoypadWrapper.mJoypadDevice == null)
        {
            setJoypad_BeingUsed(jd, p);
            joypad_NotifyJoined(jd);
        }
    }

    static void joypad_NotifyPulledOut(cJoypadDevice jd)
    {
        cPlayer p = jd.mAssignedPlayer;
        // Pulling out a pad with no player changes nothing.
        if (p == null) return;
        setJoypad_NotBeingUsed(jd);
        // Only the main player losing its pad raises the message.
        if (p.isMainPlayer())
        {
            cWindow_SuperMessage.request(cWindow_SuperMessage.TYPE_MAINPLAYER_LOSTJOYPAD);
        }
    }

    /// <summary>
    /// A pad that just joined takes the player's saved mapping. The press that joined is not also
    /// taken as input.
    /// </summary>
    public static void joypad_NotifyJoined(cJoypadDevice jd)
    {
        if (cWindow_GamepadRemap.mHasLoadedAUserSetting && cWindow_GamepadRemap.mSpecificClassInstance != null)
        {
            cWindow_GamepadRemap.mSpecificClassInstance.detection_Apply_FromJoined(jd.mAssignedPlayer);
        }
        // The saved mapping is applied first, then presses are cleared.
        jd.resetPresses();
        jd.mAssignedPlayer.mInputManager_Mem.inputMethod_Set(cInputManager.INPUTMETHOD_JOYPAD);
    }

    public static void setJoypad_BeingUsed(cJoypadDevice jd, cPlayer p)
    {
        // Re-pairing an already paired pad and player does nothing and logs nothing.
        if (jd.mAssignedPlayer == p && p.mInputManager_Mem.mJoypadWrapper.mJoypadDevice == jd) return;
        // Both old links are broken first. For example, if pad 2 is on player 1 and player 0 has
        // pad 1: pad 2 leaves player 1, pad 1 is freed, and then pad 2 pairs with player 0.
        if (jd.mAssignedPlayer != null)
        {
            setJoypad_NotBeingUsed(jd);
        }
        cJoypadDevice previous = p.mInputManager_Mem.mJoypadWrapper.mJoypadDevice;
        if (previous != null)
        {
            setJoypad_NotBeingUsed(previous);
        }
        jd.mAssignedPlayer = p;
        p.mInputManager_Mem.mJoypadWrapper.mJoypadDevice = jd;
        cUtil.log("Joypad " + (jd.mJoypadIndexID + 1) + " assigned to player " + (p.mIndex + 1));
    }

    public static void setJoypad_NotBeingUsed(cJoypadDevice jd)
    {
        cPlayer p = jd.mAssignedPlayer;
        jd.mAssignedPlayer = null;
        // The player's side is cleared only if it still points to this pad.
        if (p != null && p.mInputManager_Mem.mJoypadWrapper.mJoypadDevice == jd)
        {
            p.mInputManager_Mem.mJoypadWrapper.mJoypadDevice = null;
        }
        if (cPlatform.mInstance != null)
        {
            cPlatform.mInstance.inputUtil_CleanUpJoypadStoppedBeingUsed(jd);
        }
    }

    public static void allJoypads_Unassign()
    {
        if (mJoypadDeviceArray == null) return;
        for (int i = 0; i < mJoypadDeviceArray.Length; i++)
        {
            if (mJoypadDeviceArray[i].mAssignedPlayer != null)
            {
                setJoypad_NotBeingUsed(mJoypadDeviceArray[i]);
            }
        }
    }

    /// <summary>
    /// The next detected pad that has no player, from startIn on; startIn moves past it.
    /// </summary>
    public static cJoypadDevice getNextDetected_ONLY_Joypad(ref int startIn)
    {
        if (mJoypadDeviceArray == null) return null;
        // For example, with slots 0 and 2 detected and free: a start of 0 returns slot 0 and sets
        // start to 1. The next call returns slot 2 with start 3, and the call after that returns
        // null with start 4.
        for (int i = startIn; i < mJoypadDeviceArray.Length; i++)
        {
            if (mJoypadDeviceArray[i].mIsActive_HasBeenDetected && mJoypadDeviceArray[i].mAssignedPlayer == null)
            {
                startIn = i + 1;
                return mJoypadDeviceArray[i];
            }
        }
        startIn = mJoypadDeviceArray.Length;
        return null;
    }
}
