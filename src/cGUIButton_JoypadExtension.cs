/// <summary>
/// Where the joypad goes from a button. Each direction is a list tried in order; the first active
/// button wins.
/// </summary>
public class cGUIButton_JoypadExtension
{
    public cGUIButton mButton;
    public float mCursorScaleX;
    public float mCursorScaleY;

    /// <summary>
    /// Empty arrays rather than null so the getters loop without checks; every setter keeps this by
    /// turning null into an empty array.
    /// </summary>
    public cGUIButton[] mButtonU = new cGUIButton[0];
    public cGUIButton[] mButtonD = new cGUIButton[0];
    public cGUIButton[] mButtonL = new cGUIButton[0];
    public cGUIButton[] mButtonR = new cGUIButton[0];
    public cWindow[] mWindowR = new cWindow[0];

    public cGUIButton_JoypadExtension(cGUIButton buttonIn, float cursorScaleXIn, float cursorScaleYIn)
    {
        mButton = buttonIn;
        mCursorScaleX = cursorScaleXIn;
        mCursorScaleY = cursorScaleYIn;
    }

    /// <summary>
    /// Each setter returns this so calls chain, as in setU(a).setD(b).
    /// </summary>
    public cGUIButton_JoypadExtension setU(params cGUIButton[] buttonsIn) { mButtonU = buttonsIn ?? new cGUIButton[0]; return this; }
    public cGUIButton_JoypadExtension setD(params cGUIButton[] buttonsIn) { mButtonD = buttonsIn ?? new cGUIButton[0]; return this; }
    public cGUIButton_JoypadExtension setL(params cGUIButton[] buttonsIn) { mButtonL = buttonsIn ?? new cGUIButton[0]; return this; }
    public cGUIButton_JoypadExtension setR(params cGUIButton[] buttonsIn) { mButtonR = buttonsIn ?? new cGUIButton[0]; return this; }

    public cGUIButton_JoypadExtension setR(cWindow[] windowsIn)
    {
        mWindowR = windowsIn ?? new cWindow[0];
        return this;
    }

    /// <summary>
    /// The new array holds only nulls, which getFirstActive skips, so entries can be filled in
    /// afterwards.
    /// </summary>
    public void setU_ArraySize(int sizeIn)
    {
        mButtonU = new cGUIButton[sizeIn];
    }

    public cGUIButton getU() { return getFirstActive(mButtonU); }
    public cGUIButton getD() { return getFirstActive(mButtonD); }
    public cGUIButton getL() { return getFirstActive(mButtonL); }

    /// <summary>
    /// Buttons listed to the right are tried first; only when none is active does it try each
    /// active window in mWindowR in order, taking that window's default joypad entry button if it
    /// is active.
    /// </summary>
    public cGUIButton getR()
    {
        cGUIButton b = getFirstActive(mButtonR);
        if (b != null) return b;
        for (int i = 0; i < mWindowR.Length; i++)
        {
            cWindow w = mWindowR[i];
            if (w == null || !w.mIsActive) continue;
            b = w.joypad_GetDefaultButtonFromJoypadComeIntoScope(true);
            if (b != null && b.isActive()) return b;
        }
        return null;
    }

    /// <summary>
    /// Null and inactive entries are skipped; returns null when none qualify.
    /// </summary>
    static cGUIButton getFirstActive(cGUIButton[] buttonsIn)
    {
        for (int i = 0; i < buttonsIn.Length; i++)
        {
            if (buttonsIn[i] != null && buttonsIn[i].isActive()) return buttonsIn[i];
        }
        return null;
    }
}
