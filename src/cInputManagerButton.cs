/*
 * Maps one logical button to either a joypad button KeyCode or a named input axis with a
 * direction. updateManual polls it each frame and keeps a held flag and a newly-pressed flag. Each
 * setMapping_ method replaces the source and clears both flags. The static helpers build KeyCodes
 * and axis names from pad indexes, and scan every pad for the first button or axis in use, for
 * mapping detection.
 */
using UnityEngine;

/// <summary>
/// One logical joypad button, read from a button of its pad or from one direction of an axis.
/// updateManual runs once a frame and keeps the held state and the press of this frame.
/// </summary>
public class cInputManagerButton
{
    /// <summary>
    /// Used to decide a press. The lower AXIS_THRESHOLD_CLEARING is used only by the clearing check
    /// in getAxis_ForDetection.
    /// </summary>
    public const float AXIS_THRESHOLD = 0.5f;
    public const float AXIS_THRESHOLD_CLEARING = 0.2f;
    public const int JOYPAD_TOTAL = 4;
    public const int JOYPAD_BUTTON_TOTAL = 20;
    public const int JOYPAD_AXIS_TOTAL = 20;

    /// <summary>
    /// Only the two NEGATIVE codes read below -AXIS_THRESHOLD; every other value, including this
    /// default, reads above +AXIS_THRESHOLD.
    /// </summary>
    public const int UPDATETYPE_AXIS_POSITIVE = -1;
    public const int UPDATETYPE_DPAD_POSITIVE = 2;
    public const int UPDATETYPE_DPAD_NEGATIVE = 3;
    public const int UPDATETYPE_STICK_POSITIVE = 4;
    public const int UPDATETYPE_STICK_NEGATIVE = 5;

    public int mJoypadIndexID;
    public bool mIsEmpty = true;
    public bool mIsKeyButton;
    public int mKeyIndex = -1;
    public string mAxisName = "";
    public int mAxisUpdateType = UPDATETYPE_AXIS_POSITIVE;

    bool mIsDown;
    bool mWasPressed;

    public cInputManagerButton(int joypadIndexIn)
    {
        mJoypadIndexID = joypadIndexIn;
    }

    public void setMapping_AsEmpty()
    {
        mIsEmpty = true;
        mIsKeyButton = false;
        mKeyIndex = -1;
        mAxisName = "";
        resetState();
    }

    public void setMapping_AsKeyIndex(int keyIndexIn)
    {
        mIsEmpty = false;
        mIsKeyButton = true;
        mKeyIndex = keyIndexIn;
        mAxisName = "";
        resetState();
    }

    public void setMapping_AsAxis(string axisNameIn, int updateTypeIn)
    {
        mIsEmpty = false;
        mIsKeyButton = false;
        mKeyIndex = -1;
        mAxisName = axisNameIn;
        mAxisUpdateType = updateTypeIn;
        resetState();
    }

    public static KeyCode getJoypadKeyCode(int joypadIndexIn, int buttonIn)
    {
        // Unity's joystick KeyCodes run in blocks of 20 per joystick, starting from
        // Joystick1Button0. For example, pad 1, button 3 gives Joystick1Button0 + 23, which is
        // Joystick2Button3.
        return (KeyCode)((int)KeyCode.Joystick1Button0 + JOYPAD_BUTTON_TOTAL * joypadIndexIn + buttonIn);
    }

    public static string getAxisName(int joypadIndexIn, int axisIn)
    {
        // The pad index is zero-based but the name is one-based: pad 0, axis 3 gives
        // "JoypadCore_1_Axis_3".
        return "JoypadCore_" + (joypadIndexIn + 1) + "_Axis_" + axisIn;
    }

    public void updateManual()
    {
        bool down = false;
        bool pressedByKey = false;
        if (!mIsEmpty)
        {
            if (mIsKeyButton)
            {
                KeyCode k = getJoypadKeyCode(mJoypadIndexID, mKeyIndex);
                // The frame a key goes down counts as both pressed and held.
                pressedByKey = Input.GetKeyDown(k);
                down = pressedByKey || Input.GetKey(k);
            }
            else
            {
                float v = Input.GetAxisRaw(mAxisName);
                if (mAxisUpdateType == UPDATETYPE_DPAD_NEGATIVE || mAxisUpdateType == UPDATETYPE_STICK_NEGATIVE)
                {
                    down = v < -AXIS_THRESHOLD;
                }
                else
                {
                    down = v > AXIS_THRESHOLD;
                }
            }
        }
        // Axes have no down event, so a press is the frame where down turns true after being
        // false. It stays false while the button is held.
        mWasPressed = pressedByKey || (down && !mIsDown);
        mIsDown = down;
    }

    public bool isDown()
    {
        return mIsDown;
    }

    public bool wasPressed()
    {
        return mWasPressed;
    }

    /// <summary>
    /// Forgets this frame's press. A button still held does not count as pressed again.
    /// </summary>
    public void resetPress()
    {
        // Only the press is cleared; mIsDown stays, so the next update sees no new edge while the
        // button is held.
        mWasPressed = false;
    }

    void resetState()
    {
        mIsDown = false;
        mWasPressed = false;
    }

    public static bool getHardcodedJoypadBools_ForDetection(int joypadIndexIn, out int buttonOut)
    {
        // Returns the lowest-numbered button that went down this frame on that pad.
        for (int i = 0; i < JOYPAD_BUTTON_TOTAL; i++)
        {
            if (Input.GetKeyDown(getJoypadKeyCode(joypadIndexIn, i)))
            {
                buttonOut = i;
                return true;
            }
        }
        buttonOut = -1;
        return false;
    }

    /// <summary>
    /// The first axis of any pad pushed past the threshold. For the clearing check, any axis not
    /// resting near zero counts.
    /// </summary>
    public static bool getAxis_ForDetection(out string axisNameOut, out bool isPositiveOut, bool clearingCheckIn)
    {
        // With the lower threshold, an axis must come back close to rest before the clearing check
        // reports nothing.
        float threshold = clearingCheckIn ? AXIS_THRESHOLD_CLEARING : AXIS_THRESHOLD;
        for (int n = 0; n < JOYPAD_TOTAL; n++)
        {
            // Pads run 0..3 and axes 1..20, and the first match in that order wins. The sign of
            // the value gives the direction.
            for (int m = 1; m <= JOYPAD_AXIS_TOTAL; m++)
            {
                string name = getAxisName(n, m);
                float v = Input.GetAxisRaw(name);
                if (Mathf.Abs(v) > threshold)
                {
                    axisNameOut = name;
                    isPositiveOut = v > 0;
                    return true;
                }
            }
        }
        axisNameOut = "";
        isPositiveOut = false;
        return false;
    }
}
