/*
 * Polls one player's input each frame. updateManual first updates the joypad wrapper. Then, only
 * for a player with keyboard and mouse, it tracks the pointer, switches the input method when
 * keyboard or mouse is used, and passes a left click to cGUIManager.handleClick, Escape to
 * handleBack, and the window keys to the player's window. reset sets a flag that cuts off the rest
 * of that frame, so updateManual checks the flag after each handler. Hover lookup remembers the
 * last window and button, and keeps returning them while the pointer is inside an active smart
 * box.
 */
using UnityEngine;

/// <summary>
/// A player's keyboard, mouse and joypad. Each frame it reads them and hands clicks, back and the
/// in-game window keys on.
/// </summary>
public class cInputManager
{
    public const int INPUTMETHOD_KEYBOARDMOUSE = 1;
    public const int INPUTMETHOD_TOUCH = 2;
    public const int INPUTMETHOD_JOYPAD = 3;

    public cPlayer mPlayer;
    public cInputManager_JoypadWrapper mJoypadWrapper;
    /// <summary>
    /// inputMethod_Set notifies cGUIManager only when this value changes.
    /// </summary>
    public int mMostRecentlyUsedInputMethod = INPUTMETHOD_KEYBOARDMOUSE;
    public bool mHasKeyboardAndMouse;
    public Vector2 mMousePos_UnityScreenPixels;

    bool mIgnoreInputThisFrame;
    cWindow mHover_LastWindow;
    cGUIButton mHover_LastButton;

    public cInputManager(cPlayer playerIn)
    {
        mPlayer = playerIn;
        // Only the main player reads keyboard and mouse; every other player stops after the joypad
        // update.
        mHasKeyboardAndMouse = playerIn.isMainPlayer();
        mJoypadWrapper = new cInputManager_JoypadWrapper(this);
        mMousePos_UnityScreenPixels = Input.mousePosition;
    }

    public void updateManual()
    {
        // Cleared at the start of each frame, so a reset lasts only until the next updateManual.
        mIgnoreInputThisFrame = false;
        mJoypadWrapper.updateManual();
        if (!mHasKeyboardAndMouse) return;

        Vector2 mousePos = Input.mousePosition;
        // Exact float comparison, so any change in pointer position counts as movement.
        bool mouseMoved = mousePos.x != mMousePos_UnityScreenPixels.x || mousePos.y != mMousePos_UnityScreenPixels.y;
        mMousePos_UnityScreenPixels = mousePos;
        bool clicked = Input.GetMouseButtonDown(0);
        // Unity reports joypad buttons as KeyCodes too, so a key press counts as keyboard only
        // when no joypad button went down this frame.
        if (mouseMoved || clicked || (Input.anyKeyDown && !isAnyJoypadButtonDown()))
        {
            inputMethod_Set(INPUTMETHOD_KEYBOARDMOUSE);
        }

        // Anything handled below may change the screen and reset the input of this frame.
        if (mIgnoreInputThisFrame) return;
        // The flag check above comes after inputMethod_Set, whose notifyInputTypeChanged call can
        // change the screen first.
        if (clicked)
        {
            cGUIManager.handleClick(mPlayer, mMousePos_UnityScreenPixels);
            if (mIgnoreInputThisFrame) return;
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            cGUIManager.handleBack(mPlayer);
            if (mIgnoreInputThisFrame) return;
        }
        updateManual_InGameKeys();
    }

    void updateManual_InGameKeys()
    {
        // Window keys need a controlled entity and a player window, and are ignored while a
        // critical window is open.
        if (mPlayer.mCurrentlyControllingEntity == null || mPlayer.mPlayerWindow == null) return;
        if (cGUIManager.mWindowContainer_AreAnyCriticalWindowsOpen) return;

        cPlayerWindow pw = mPlayer.mPlayerWindow;
        // Each key comes from the keyboard remap with a default. Because of else-if, at most one
        // window toggles per frame, with priority in this order.
        if (Input.GetKeyDown(cWindow_KeyboardRemap.getKey("Inventory", KeyCode.I))) pw.toggle_Inventory();
        else if (Input.GetKeyDown(cWindow_KeyboardRemap.getKey("Crafting", KeyCode.C))) pw.toggle_Crafting();
        else if (Input.GetKeyDown(cWindow_KeyboardRemap.getKey("JournalHunting", KeyCode.J))) pw.toggle_Journal(cWindow_Journal.CONTEXT_ENTITY_HUNTING);
        else if (Input.GetKeyDown(cWindow_KeyboardRemap.getKey("JournalFishing", KeyCode.F))) pw.toggle_Journal(cWindow_Journal.CONTEXT_FISHING);
        else if (Input.GetKeyDown(cWindow_KeyboardRemap.getKey("JournalItems", KeyCode.K))) pw.toggle_Journal(cWindow_Journal.CONTEXT_ITEMCOLLECTING);
        else if (Input.GetKeyDown(cWindow_KeyboardRemap.getKey("JournalGoals", KeyCode.G))) pw.toggle_Journal(cWindow_Journal.CONTEXT_ACHIEVEMENTS);
        else if (Input.GetKeyDown(cWindow_KeyboardRemap.getKey("Options", KeyCode.O))) pw.toggle_Options();
    }

    static bool isAnyJoypadButtonDown()
    {
        int buttonIndex;
        // Scans pads 0..JOYPAD_TOTAL-1 for a button that went down this frame.
        for (int i = 0; i < cInputManagerButton.JOYPAD_TOTAL; i++)
        {
            if (cInputManagerButton.getHardcodedJoypadBools_ForDetection(i, out buttonIndex)) return true;
        }
        return false;
    }

    public void inputMethod_Set(int methodIn)
    {
        // Setting the same method again does nothing, so the GUI hears only real changes.
        if (mMostRecentlyUsedInputMethod == methodIn) return;
        mMostRecentlyUsedInputMethod = methodIn;
        cGUIManager.notifyInputTypeChanged(mPlayer);
    }

    /// <summary>
    /// Forgets this frame's presses (keys, clicks and joypad).
    /// </summary>
    public void reset()
    {
        mIgnoreInputThisFrame = true;
        // The joypad's presses are cleared too, so neither source acts again this frame.
        if (mJoypadWrapper.mJoypadDevice != null)
        {
            mJoypadWrapper.mJoypadDevice.resetPresses();
        }
    }

    public bool anyKeyPressed_ExceptBack()
    {
        // Players without keyboard and mouse, and frames after a reset, never report a press.
        if (!mHasKeyboardAndMouse || mIgnoreInputThisFrame) return false;
        // Any key counts unless Escape went down this frame; a left click counts even then.
        return (Input.anyKeyDown && !Input.GetKeyDown(KeyCode.Escape)) || Input.GetMouseButtonDown(0);
    }

    /// <summary>
    /// The window and button under the pointer. Over an active smart box (its size times
    /// smartBoxScaleIn) it keeps what it found last time, so the pointer can reach the box's buttons.
    /// </summary>
    public bool hovering_GUI_GetIsOverWindow(cTouch touchIn, Vector2 posIn, ref cWindow windowOut, ref cGUIButton buttonOut, cWindow[] smartBoxesIn, float smartBoxScaleIn)
    {
        // A touch's position takes priority over posIn.
        Vector2 pos = (touchIn != null) ? touchIn.mPosition : posIn;
        if (smartBoxesIn != null)
        {
            for (int i = 0; i < smartBoxesIn.Length; i++)
            {
                cWindow sb = smartBoxesIn[i];
                // Skips null boxes, inactive boxes and boxes without a backdrop button.
                if (sb == null || !sb.mIsActive || sb.mButton_Backdrop == null) continue;
                Vector3 c = sb.mButton_Backdrop.mRectTransform.position;
                Vector2 size = sb.mButton_Backdrop.mPixelSize;
                // Tests the pointer against the backdrop's centre and half its pixel size times
                // the scale. For example, width 200, scale 1.5 and centre x 500 cover x from 350
                // to 650.
                if (Mathf.Abs(pos.x - c.x) <= Mathf.Abs(size.x) * 0.5f * smartBoxScaleIn &&
                    Mathf.Abs(pos.y - c.y) <= Mathf.Abs(size.y) * 0.5f * smartBoxScaleIn)
                {
                    // A remembered window that is destroyed or inactive is forgotten, so the box
                    // does not hand back a stale pair.
                    if (mHover_LastWindow == null || !mHover_LastWindow.mIsActive)
                    {
                        mHover_LastWindow = null;
                        mHover_LastButton = null;
                    }
                    windowOut = mHover_LastWindow;
                    buttonOut = mHover_LastButton;
                    // Returns without a new lookup, and the remembered pair stays as it was.
                    return windowOut != null;
                }
            }
        }

        windowOut = null;
        buttonOut = null;
        // Outside every smart box a fresh lookup runs, and its result is remembered for the next
        // call.
        cGUIManager.getWindowAndButtonAt(mPlayer, pos, ref windowOut, ref buttonOut);
        mHover_LastWindow = windowOut;
        mHover_LastButton = buttonOut;
        return windowOut != null;
    }
}
