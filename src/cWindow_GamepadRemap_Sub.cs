/*
 * Serializable record for one gamepad remap entry. The full constructor also writes itself into
 * the caller's ref field, so creating an entry fills that slot in one step. Each setter leaves one
 * resolved shape: a key button index, an axis name and sign, or empty. It resets the other shape's
 * fields to -1, an empty name and positive.
 */
using System;
using UnityEngine.UI;

/// <summary>
/// One entry of the gamepad remap: the highlight image shown while it is being assigned, and what
/// it was resolved to (a joypad button, an axis direction, or nothing).
/// </summary>
[Serializable]
public class cWindow_GamepadRemap_Sub
{
    public Image mHighlight;
    public string mName = "";
    public bool mOnlyAllowAxis;

    public string mResolvedAxisName = "";
    public bool mResolvedAxis_IsPositive = true;
    /// <summary>
    /// -1 means no button index is resolved.
    /// </summary>
    public int mResolvedButtonIndex = -1;
    public bool mResolvedIsEmpty = true;
    public bool mResolvedIsKeyButton;

    public cWindow_GamepadRemap_Sub()
    {
    }

    public cWindow_GamepadRemap_Sub(Image highlightIn, string nameIn, ref cWindow_GamepadRemap_Sub storeIn, bool onlyAllowAxisIn)
    {
        mHighlight = highlightIn;
        mName = nameIn;
        mOnlyAllowAxis = onlyAllowAxisIn;
        storeIn = this;
    }

    public void setActive(bool valIn)
    {
        // Shows or hides the highlight; with no image it does nothing.
        if (mHighlight != null)
        {
            mHighlight.enabled = valIn;
        }
    }

    public void setAsKeyCodeIndex(int indexIn)
    {
        mResolvedIsEmpty = false;
        mResolvedIsKeyButton = true;
        mResolvedButtonIndex = indexIn;
        mResolvedAxisName = "";
        mResolvedAxis_IsPositive = true;
    }

    public void setAsAxis(string axisNameIn, bool isPositiveIn)
    {
        mResolvedIsEmpty = false;
        mResolvedIsKeyButton = false;
        mResolvedButtonIndex = -1;
        mResolvedAxisName = axisNameIn;
        mResolvedAxis_IsPositive = isPositiveIn;
    }

    public void setAsEmpty()
    {
        mResolvedIsEmpty = true;
        mResolvedIsKeyButton = false;
        mResolvedButtonIndex = -1;
        mResolvedAxisName = "";
        mResolvedAxis_IsPositive = true;
    }
}
