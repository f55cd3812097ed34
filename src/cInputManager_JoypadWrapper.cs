/*
 * Turns one player's joypad presses into GUI navigation. Each frame updateManual reads the
 * assigned cJoypadDevice and handles at most one action: back, taking focus on a window that
 * changed, clicking, or moving between buttons. The current window and button, plus the last top
 * window seen, are shared by every method here. guiNav_SetCurrentButton is the one place a button
 * becomes current, and it also makes that button's parent window current.
 */
using UnityEngine;

/// <summary>
/// A player's joypad in the GUI: the button it is on, moving along the buttons' joypad extensions,
/// clicking, L1/R1 clicks and back.
/// </summary>
public class cInputManager_JoypadWrapper
{
    public cInputManager mInputManager;
    /// <summary>
    /// Set and cleared by cJoypadDeviceAssigner. While it is null, updateManual only clears the
    /// hotbar flags.
    /// </summary>
    public cJoypadDevice mJoypadDevice;
    public cWindow mGUINav_CurrentWindow;
    /// <summary>
    /// Change this through guiNav_SetCurrentButton so the window and the hover notice follow it.
    /// </summary>
    public cGUIButton mGUINav_CurrentButton;
    /// <summary>
    /// Recomputed on every updateManual, so these are true only on frames where the trigger is
    /// held.
    /// </summary>
    public bool mHotbar_IsHoldingBindButton_L2;
    public bool mHotbar_IsHoldingBindButton_R2;

    /// <summary>
    /// The top window from the last check, compared each press to spot a window that opened or
    /// closed.
    /// </summary>
    cWindow mGUINav_LastTopWindow;

    public cInputManager_JoypadWrapper(cInputManager inputManagerIn)
    {
        mInputManager = inputManagerIn;
    }

    public void updateManual()
    {
        // Cleared first, so every early return below leaves both flags false.
        mHotbar_IsHoldingBindButton_L2 = false;
        mHotbar_IsHoldingBindButton_R2 = false;
        if (mJoypadDevice == null) return;

        cPlayer p = mInputManager.mPlayer;
        // The remapping player's pad is read by the remap window only.
        if (cWindow_GamepadRemap.isRemapping() && cWindow_GamepadRemap.mSpecificClassInstance.mTargetPlayer == p) return;

        // Read before the new-press check, so a held trigger still counts on frames with no new
        // press.
        mHotbar_IsHoldingBindButton_L2 = mJoypadDevice.mButton_L2_.isDown();
        mHotbar_IsHoldingBindButton_R2 = mJoypadDevice.mButton_R2_.isDown();
        // With no new press nothing else runs, and the input method switches to joypad only on a
        // real press.
        if (!mJoypadDevice.wasAnyPressed()) return;
        mInputManager.inputMethod_Set(cInputManager.INPUTMETHOD_JOYPAD);

        // Circle is handled before the window-change check, so back still works on the frame the
        // top window changed.
        if (mJoypadDevice.mButton_Circle.wasPressed())
        {
            cGUIManager.handleBack(p);
            return;
        }

        // A window that came on top, or the current window having closed, takes the joypad; that
        // press only brings it in.
        cWindow top = cGUIManager.getTopWindow(p);
        // For example, a message opening over the inventory differs from the last top window and
        // from the current one, so it takes focus with its default button and the press goes no
        // further. If the top becomes null, the flow falls through to the check below.
        if (top != mGUINav_LastTopWindow)
        {
            mGUINav_LastTopWindow = top;
            if (top != null && top != mGUINav_CurrentWindow)
            {
                guiNav_NotifyNewWindowActivated(top);
                return;
            }
        }
        // When the current window is gone or closed, a new one is looked for, and the press goes
        // no further.
        if (mGUINav_CurrentWindow == null || !mGUINav_CurrentWindow.mIsActive)
        {
            guiNav_ProcessComeIntoScope_ForceLookForNew(false);
            return;
        }

        // The chain gives Cross priority over L1, then R1, then the directions, so only one press
        // is handled per frame.
        if (mJoypadDevice.mButton_Cross.wasPressed())
        {
            guiNav_Click(false, false);
        }
        else if (mJoypadDevice.mButton_L1_.wasPressed())
        {
            guiNav_Click(true, false);
        }
        else if (mJoypadDevice.mButton_R1_.wasPressed())
        {
            guiNav_Click(false, true);
        }
        else if (mJoypadDevice.mButton_DPad_U.wasPressed() || mJoypadDevice.mButton_Analog_GUINAV_U.wasPressed())
        {
            guiNav_Move(0);
        }
        else if (mJoypadDevice.mButton_DPad_D.wasPressed() || mJoypadDevice.mButton_Analog_GUINAV_D.wasPressed())
        {
            guiNav_Move(1);
        }
        else if (mJoypadDevice.mButton_DPad_L.wasPressed() || mJoypadDevice.mButton_Analog_GUINAV_L.wasPressed())
        {
            guiNav_Move(2);
        }
        else if (mJoypadDevice.mButton_DPad_R.wasPressed() || mJoypadDevice.mButton_Analog_GUINAV_R.wasPressed())
        {
            guiNav_Move(3);
        }
    }

    void guiNav_Click(bool isL1In, bool isR1In)
    {
        cWindow w = mGUINav_CurrentWindow;
        if (w == null || !w.mIsActive) return;
        cGUIButton b = mGUINav_CurrentButton;
        // L1/R1 go to the window even with no button; Cross needs an active button.
        if (!isL1In && !isR1In && (b == null || !b.isActive())) return;

        // The click info carries this wrapper, the shoulder flags and the player, so the window
        // can tell which joypad click this was.
        cClickInfo clickInfo = new cClickInfo();
        clickInfo.mJoypad = this;
        clickInfo.mJoypad_L1 = isL1In;
        clickInfo.mJoypad_R1 = isR1In;
        clickInfo.mSourcePlayer = mInputManager.mPlayer;
        // For L1 and R1 clicks, b may be null or inactive.
        w.button_HandleClick(b, clickInfo);
    }

    /// <summary>
    /// 0 up, 1 down, 2 left, 3 right. With no button yet, the window's default button is taken.
    /// </summary>
    void guiNav_Move(int directionIn)
    {
        if (mGUINav_CurrentWindow == null) return;
        // The first move with no active button only picks a button and does not step in the given
        // direction.
        if (mGUINav_CurrentButton == null || !mGUINav_CurrentButton.isActive())
        {
            guiNav_LookForNewOnSameWindow_IfCurrentButtonIsNoLongerActive();
            if (mGUINav_CurrentButton == null)
            {
                // The window's default is used only when the same-window lookup found no active
                // button.
                guiNav_SetCurrentButton(mGUINav_CurrentWindow.joypad_GetDefaultButtonFromJoypadComeIntoScope());
            }
            return;
        }
        cGUIButton_JoypadExtension ext = mGUINav_CurrentButton.mExtension_Joypad;
        // A button with no joypad extension has no neighbours, so the move is ignored.
        if (ext == null) return;
        cGUIButton next = null;
        switch (directionIn)
        {
            case 0: next = ext.getU(); break;
            case 1: next = ext.getD(); break;
            case 2: next = ext.getL(); break;
            case 3: next = ext.getR(); break;
        }
        // With no neighbour in that direction, the current button stays.
        if (next != null)
        {
            guiNav_SetCurrentButton(next);
        }
    }

    public void guiNav_SetCurrentButton(cGUIButton bIn)
    {
        mGUINav_CurrentButton = bIn;
        if (bIn == null) return;
        // The window follows the button, so choosing a button on another window changes the
        // current window.
        mGUINav_CurrentWindow = bIn.mParentWindow;
        if (mJoypadDevice != null && mGUINav_CurrentWindow != null)
        {
            mGUINav_CurrentWindow.button_HandleNewHoverFromJoypad(bIn, bIn.mRectTransform.position);
        }
    }

    public void guiNav_NotifyNewWindowActivated(cWindow windowIn)
    {
        if (windowIn == null) return;
        mGUINav_CurrentWindow = windowIn;
        // Cleared first, so a window with no default button is left current with no button.
        mGUINav_CurrentButton = null;
        guiNav_SetCurrentButton(windowIn.joypad_GetDefaultButtonFromJoypadComeIntoScope(true));
    }

    /// <summary>
    /// Goes to the top open window of this player, else to the main menu when it is shown.
    /// </summary>
    public void guiNav_ProcessComeIntoScope_ForceLookForNew(bool forceFromJoypadReEnterGameIn)
    {
        // The top window is also stored as the last one, so the next press is not taken as a new
        // window.
        cWindow w = mGUINav_LastTopWindow = cGUIManager.getTopWindow(mInputManager.mPlayer);
        if (w == null && cWindow_MainMenu_GameSaveSlots.mSpecificClassInstance != null && cWindow_MainMenu_GameSaveSlots.mSpecificClassInstance.mIsActive)
        {
            w = cWindow_MainMenu_GameSaveSlots.mSpecificClassInstance;
        }
        mGUINav_CurrentWindow = w;
        mGUINav_CurrentButton = null;
        if (w != null)
        {
            guiNav_SetCurrentButton(w.joypad_GetDefaultButtonFromJoypadComeIntoScope(true, forceFromJoypadReEnterGameIn));
        }
    }

    public void guiNav_LookForNewOnSameWindow_IfCurrentButtonIsNoLongerActive()
    {
        if (mGUINav_CurrentWindow == null) return;
        // Nothing changes while the current button is still active.
        if (mGUINav_CurrentButton != null && mGUINav_CurrentButton.isActive()) return;
        cGUIButton b = mGUINav_CurrentWindow.joypad_GetDefaultButtonFromJoypadComeIntoScope();
        // Cleared before the check, so an inactive default leaves no button instead of the stale
        // one.
        mGUINav_CurrentButton = null;
        if (b != null && b.isActive())
        {
            guiNav_SetCurrentButton(b);
        }
    }

    /// <summary>
    /// Returns true only while a pad is assigned, the hotbar window is open and active, and L1 or
    /// R1 is held.
    /// </summary>
    public bool isHoldingHotbarL1ORR1()
    {
        if (mJoypadDevice == null) return false;
        cPlayerWindow pw = mInputManager.mPlayer.mPlayerWindow;
        if (pw == null || pw.mWindow_Hotbar == null || !pw.mWindow_Hotbar.mIsActive) return false;
        return mJoypadDevice.mButton_L1_.isDown() || mJoypadDevice.mButton_R1_.isDown();
    }
}
