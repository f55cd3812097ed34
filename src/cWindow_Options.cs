/*
 * Shows an options window with a gamepad-remap button and a close button, linked as an up-down
 * pair for the joypad. Picking gamepad remap closes this window, then opens the gamepad remap
 * window for the same player if that window exists. Close only hides the window. Either way,
 * onDeactivated reports the close to the player's window set.
 */
using UnityEngine;

/// <summary>
/// Options: opens the gamepad remap for the linked player, and closes.
/// </summary>
public class cWindow_Options : cWindow
{
    public static cWindow_Options mSpecificClassInstance;

    public cGUIButton mButton_GamepadRemap;
    public cGUIButton mButton_Close;

    void Awake()
    {
        mOriginalLocalScale = transform.localScale;
        mSpecificClassInstance = this;
        mWindowType = WINDOWTYPE_NONCRITICAL;
    }

    void Start()
    {
        if (!mIsActive) gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        if (mSpecificClassInstance == this) mSpecificClassInstance = null;
    }

    public override void fullyInit()
    {
        if (mHasFullyInit) return;
        mHasFullyInit = true;

        mPositionAnchorX = 0.5f;
        mPositionAnchorY = 0.5f;
        windowPosition_Set();

        backdrop_Create(transform.Find("backdrop"));
        mButton_GamepadRemap = button_CreateFromUIImageTransform(transform.Find("buttonGamepadRemap"));
        mButton_Close = button_CreateFromUIImageTransform(transform.Find("buttonClose"), fontSize: 4);

        buttons_RecalcAllPixelSizes();

        joypad_CreateExtension(0);
        mButton_GamepadRemap.joypad_CreateExtension(0.8f, 0.6f).setD(mButton_Close);
        mButton_Close.joypad_CreateExtension(0.8f, 0.6f).setU(mButton_GamepadRemap);
    }

    public override void onDeactivated()
    {
        if ((mLinkedPlayer != null) && (mLinkedPlayer.mPlayerWindow != null)) { mLinkedPlayer.mPlayerWindow.closeNotify(this); }
    }

    public override cGUIButton joypad_GetDefaultButtonFromJoypadComeIntoScope(bool isFromADifferentWindow = false, bool forceFromJoypadReEnterGame = false)
    {
        // Joypad focus always starts on the remap button.
        return mButton_GamepadRemap;
    }

    public override bool button_HandleClick(cGUIButton bIn, cClickInfo clickInfoIn)
    {
        if (bIn == mButton_GamepadRemap)
        {
            // Kept in a local before closing, so the same player is passed on whatever closing
            // does.
            cPlayer p = mLinkedPlayer;
            setActive(false, true);
            // With no gamepad remap window present, the click still closes this window and counts
            // as handled.
            if (cWindow_GamepadRemap.mSpecificClassInstance != null)
            {
                cWindow_GamepadRemap.mSpecificClassInstance.request(p, p);
            }
            return true;
        }
        if (bIn == mButton_Close)
        {
            setActive(false, true);
            // Close plays the back sound; the remap button does not.
            sfx_PlayGenericBack();
            return true;
        }
        // Any other button is left to the caller.
        return false;
    }
}
