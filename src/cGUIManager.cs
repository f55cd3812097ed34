/*
 * Tracks the windows of the current scene and an ordered list of the open ones, where the last
 * added is on top. Windows report opening and closing through window_NotifyActivated and
 * window_NotifyDeactivated, which reorder the list, refresh the two open-type flags and update the
 * linked player's joypad navigation. Clicks and back requests are routed by searching the list
 * from the top, with smart boxes handled apart from other windows. registerSceneWindows must run
 * when a scene loads, before the rest, since it resets the open list to the windows already
 * active.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the scene's windows and the open ones in the order they opened (last is on top), and
/// hands clicks and back requests to the top window.
/// </summary>
public static class cGUIManager
{
    public static bool mWindowContainer_AreAnyNonCriticalWindowsOpen;
    public static bool mWindowContainer_AreAnyCriticalWindowsOpen;

    /// <summary>
    /// Never null, because registerSceneWindows turns a null argument into an empty array.
    /// </summary>
    static cWindow[] mSceneWindows = new cWindow[0];
    static cWindow[] mSceneSmartBoxes = new cWindow[0];
    static cContainer mWindowContainer_Open = new cContainer();

    public static void registerSceneWindows(cWindow[] windowsIn)
    {
        mSceneWindows = windowsIn ?? new cWindow[0];
        List<cWindow> smartBoxes = new List<cWindow>();
        // Clearing drops windows from the previous scene; windows already active are re-added in
        // scene array order, so the last active one in that array counts as top.
        mWindowContainer_Open.clear();
        for (int i = 0; i < mSceneWindows.Length; i++)
        {
            cWindow w = mSceneWindows[i];
            if (w == null) continue;
            if (isSmartBox(w)) smartBoxes.Add(w);
            if (w.mIsActive) mWindowContainer_Open.add(w);
        }
        mSceneSmartBoxes = smartBoxes.ToArray();
        openFlags_Recalc();
    }

    static bool isSmartBox(cWindow w)
    {
        return w is cWindow_SmartBoxModular;
    }

    /// <summary>
    /// A null player matches every window, and a window with no linked player is shared by all
    /// players.
    /// </summary>
    static bool isForPlayer(cWindow w, cPlayer playerIn)
    {
        // A critical window blocks every player.
        return playerIn == null || w.mLinkedPlayer == null || w.mLinkedPlayer == playerIn || w.mWindowType == cWindow.WINDOWTYPE_CRITICAL;
    }

    static cWindow getOpen(int indexIn)
    {
        return (cWindow)mWindowContainer_Open.get(indexIn);
    }

    static void openFlags_Recalc()
    {
        mWindowContainer_AreAnyNonCriticalWindowsOpen = false;
        mWindowContainer_AreAnyCriticalWindowsOpen = false;
        for (int i = 0; i < mWindowContainer_Open.mTotal; i++)
        {
            cWindow w = getOpen(i);
            // Smart boxes never set these flags, whatever their window type.
            if (w == null || isSmartBox(w)) continue;
            if (w.mWindowType == cWindow.WINDOWTYPE_NONCRITICAL) mWindowContainer_AreAnyNonCriticalWindowsOpen = true;
            if (w.mWindowType == cWindow.WINDOWTYPE_CRITICAL) mWindowContainer_AreAnyCriticalWindowsOpen = true;
        }
    }

    public static void window_NotifyActivated(cWindow w)
    {
        // Removing before adding moves an already open window to the top instead of listing it
        // twice.
        mWindowContainer_Open.remove(w);
        mWindowContainer_Open.add(w);
        openFlags_Recalc();

        // Joypad focus moves to the new window only for its own linked player, and only when that
        // player has a joypad device.
        if ((w.mWindowType == cWindow.WINDOWTYPE_NONCRITICAL || w.mWindowType == cWindow.WINDOWTYPE_CRITICAL)
            && !isSmartBox(w) && w.mLinkedPlayer != null)
        {
            cInputManager_JoypadWrapper jw = w.mLinkedPlayer.mInputManager_Mem.mJoypadWrapper;
            if (jw != null && jw.mJoypadDevice != null) jw.guiNav_NotifyNewWindowActivated(w);
        }
    }

    public static void window_NotifyDeactivated(cWindow w)
    {
        mWindowContainer_Open.remove(w);
        openFlags_Recalc();

        if (w.mLinkedPlayer != null)
        {
            cInputManager_JoypadWrapper jw = w.mLinkedPlayer.mInputManager_Mem.mJoypadWrapper;
            // When this player's joypad was focused on the closing window, navigation looks for a
            // new window to focus.
            if (jw != null && jw.mGUINav_CurrentWindow == w) jw.guiNav_ProcessComeIntoScope_ForceLookForNew(false);
        }
    }

    /// <summary>
    /// The top open non-critical or critical window for the player, smart boxes excepted; null when none.
    /// </summary>
    public static cWindow getTopWindow(cPlayer playerIn)
    {
        for (int i = mWindowContainer_Open.mTotal - 1; i >= 0; i--)
        {
            cWindow w = getOpen(i);
            if (w == null || isSmartBox(w)) continue;
            if ((w.mWindowType == cWindow.WINDOWTYPE_NONCRITICAL || w.mWindowType == cWindow.WINDOWTYPE_CRITICAL) && isForPlayer(w, playerIn)) return w;
        }
        return null;
    }

    public static bool window_IsAtTop_NotSmartbox(cWindow w)
    {
        // Only the single top non-smart-box window is compared, whichever player it belongs to.
        for (int i = mWindowContainer_Open.mTotal - 1; i >= 0; i--)
        {
            cWindow top = getOpen(i);
            if (top == null || isSmartBox(top)) continue;
            return top == w;
        }
        return false;
    }

    public static cWindow[] smartBox_GetWindows()
    {
        return mSceneSmartBoxes;
    }

    /// <summary>
    /// The active button under the point in the top-most open window that has one, smart boxes
    /// first. While a critical window is open only the top critical window is tried.
    /// </summary>
    public static bool getWindowAndButtonAt(cPlayer playerIn, Vector2 pixelPosIn, ref cWindow windowOut, ref cGUIButton buttonOut)
    {
        windowOut = null;
        buttonOut = null;

        cWindow critical = null;
        // Finds the top-most critical window regardless of player, smart boxes excluded.
        for (int i = mWindowContainer_Open.mTotal - 1; i >= 0 && critical == null; i--)
        {
            cWindow w = getOpen(i);
            if (w != null && !isSmartBox(w) && w.mWindowType == cWindow.WINDOWTYPE_CRITICAL) critical = w;
        }
        if (critical != null)
        {
            // With a critical window open, a miss on it returns false; no other window is tried.
            buttonOut = critical.getButtonAt(pixelPosIn);
            if (buttonOut != null) windowOut = critical;
            return buttonOut != null;
        }

        // Pass 0 searches smart boxes and pass 1 the other windows, each from top down; the first
        // window with a button under the point wins.
        for (int pass = 0; pass < 2; pass++)
        {
            for (int i = mWindowContainer_Open.mTotal - 1; i >= 0; i--)
            {
                cWindow w = getOpen(i);
                if (w == null || isSmartBox(w) != (pass == 0) || !isForPlayer(w, playerIn)) continue;
                buttonOut = w.getButtonAt(pixelPosIn);
                if (buttonOut != null)
                {
                    windowOut = w;
                    return true;
                }
            }
        }
        return false;
    }

    public static bool handleClick(cPlayer playerIn, Vector2 mousePosIn)
    {
        cWindow w = null;
        cGUIButton b = null;
        if (!getWindowAndButtonAt(playerIn, mousePosIn, ref w, ref b)) return false;

        cClickInfo clickInfo = new cClickInfo();
        clickInfo.mSourcePlayer = playerIn;
        // The click carries only the player; its joypad fields stay at their defaults.
        return w.button_HandleClick(b, clickInfo);
    }

    /// <summary>
    /// Back goes to the top open non-critical or critical window, else to the main menu while it is active.
    /// </summary>
    public static bool handleBack(cPlayer playerIn)
    {
        cWindow w = getTopWindow(playerIn);
        // The main menu window is the fallback only when getTopWindow finds nothing for this
        // player.
        if (w == null && cWindow_MainMenu_GameSaveSlots.mSpecificClassInstance != null
            && cWindow_MainMenu_GameSaveSlots.mSpecificClassInstance.mIsActive)
        {
            w = cWindow_MainMenu_GameSaveSlots.mSpecificClassInstance;
        }
        if (w == null) return false;

        cClickInfo clickInfo = new cClickInfo();
        clickInfo.mSourcePlayer = playerIn;
        w.button_HandleCancelOrBackRequest(clickInfo);
        return true;
    }

    /// <summary>
    /// Updates every open window, and the main smart box even while hidden, since it is what
    /// notices a hover and shows itself.
    /// </summary>
    public static void updateManual()
    {
        for (int i = 0; i < mSceneWindows.Length; i++)
        {
            cWindow w = mSceneWindows[i];
            if (w == null) continue;
            if (w.mIsActive || (isSmartBox(w) && ((cWindow_SmartBoxModular)w).mIsMainSmartBox)) w.updateManual2();
        }
    }

    public static void notifyInputTypeChanged(cPlayer playerIn)
    {
        // The player argument is not used; key sprites are resynced for all pages.
        cGUIPageSystem.syncAllKeySprites();
    }
}
