/*
 * A critical full-screen message, reachable through a static single instance, that tells the
 * player the main player's joypad was lost. request sets the message type, activates the window
 * and fills its text. While the window is active a game-timer pause condition is held; it is
 * released on deactivation and also when the instance is destroyed. Update watches for a joypad
 * and closes the window once one is found or assigned. The Xbox variants are routed to handlers
 * that have no body.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class cWindow_SuperMessage : cWindow //This window doesn't block smart boxes from being shown, so it was never added to the group. Doesn't matter, as it is a critical UI.
{
    /// <summary>
    /// Message types stored in mType, which selects the text in sync and the polling in Update.
    /// </summary>
    public const int TYPE_MAINPLAYER_LOSTJOYPAD = 1;
    public const int TYPE_MAINPLAYER_LOSTJOYPAD_XBOXSPECIAL = 2;
    public const int TYPE_MAINPLAYER_LOSTJOYPAD_XBOXSPECIAL_QUITPROMPT = 3;

    [System.NonSerialized]
    public int mType;

    [Header("cWindow_SuperMessage")]
    public TextMeshProUGUI mTextMain;
    public GameObject mXboxOne_Main;
    public Image mXboxOne_KeySprite_ConfirmButton;
    public TextMeshProUGUI mXboxOne_ConfirmButtonText;
    public TextMeshProUGUI mXboxOne_BackButtonText;

    /// <summary>
    /// Set in Awake and cleared in OnDestroy. While it is null, request does nothing.
    /// </summary>
    public static cWindow_SuperMessage mSpecificClassInstance;

    private void Awake()
    {
        mOriginalLocalScale = this.transform.localScale;
        mSpecificClassInstance = this;
        mWindowType = WINDOWTYPE_CRITICAL;
    }

    // Start is called before the first frame update
    void Start()
    {
        // The window starts hidden until request shows it.
        this.gameObject.SetActive(false);
    }

    public override void fullyInit()
    {
        if (mHasFullyInit)
        {
            return;
        }
        mHasFullyInit = true;

        mPositionAnchorX = 0.5f;
        // Centred horizontally, slightly above the vertical middle.
        mPositionAnchorY = 0.47f;
        windowPosition_Set();

        buttons_RecalcAllPixelSizes();

        if (mXboxOne_Main != null)
        {
            mXboxOne_Main.SetActive(false);
        }
    }

    private void OnDestroy()
    {
        // Only the current instance clears the reference and releases its pause condition, so
        // destroying the window while shown does not leave the game paused.
        if (mSpecificClassInstance == this)
        {
            mSpecificClassInstance = null;
            cGameTimer.setPauseCondition(cGameTimer.PAUSECONDITION_SUPER_MESAGE, false);
        }
    }

    public static bool isShowingXboxOneSpecial()
    {
        // True for either Xbox variant, and only while the window is shown.
        return mSpecificClassInstance != null && mSpecificClassInstance.mIsActive &&
            (mSpecificClassInstance.mType == TYPE_MAINPLAYER_LOSTJOYPAD_XBOXSPECIAL || mSpecificClassInstance.mType == TYPE_MAINPLAYER_LOSTJOYPAD_XBOXSPECIAL_QUITPROMPT);
    }

    public static void request(int typeIn, string overrideString = "")
    {
        if (mSpecificClassInstance != null)
        {
            if (typeIn == TYPE_MAINPLAYER_LOSTJOYPAD && !cUtil.isConsole()) //Just cant use the one joypack PS5 models, so just make it invisible in these cases, until we fix it
            {
                return;
            }

            // The type must be set before sync, because sync chooses its text by mType.
            mSpecificClassInstance.mType = typeIn;
            mSpecificClassInstance.setActive(true, true);

            mSpecificClassInstance.sync(overrideString);
        }
    }

    public override void onActivated()
    {
        cGameTimer.setPauseCondition(cGameTimer.PAUSECONDITION_SUPER_MESAGE, true);
    }

    public override void onDeactivated()
    {
        cGameTimer.setPauseCondition(cGameTimer.PAUSECONDITION_SUPER_MESAGE, false);
    }

    public static void input_HandleXboxOneSpecial()
    {
    }

    public void sync(string overrideString="") //You must call the method to sync the boxes manually so we don't get a cyclical loop.
    {
        fullyInit();

        if (mType == TYPE_MAINPLAYER_LOSTJOYPAD)
        {
            // An empty override string means the default lost-joypad text is used.
            mTextMain.text = overrideString != "" ? overrideString : cLanguage.SUPERMESSAGE___MAIN_PLAYER_LOST_JOYPAD___DEFAULT;
            if (mXboxOne_Main != null)
            {
                mXboxOne_Main.SetActive(false);
            }
        }
        if (mType == TYPE_MAINPLAYER_LOSTJOYPAD_XBOXSPECIAL)
        {
            mTextMain.text = overrideString != "" ? overrideString : cLanguage.SUPERMESSAGE___MAIN_PLAYER_LOST_JOYPAD___DEFAULT;
            sync_XboxOne();
        }
        if (mType == TYPE_MAINPLAYER_LOSTJOYPAD_XBOXSPECIAL_QUITPROMPT)
        {
            mTextMain.text = overrideString != "" ? overrideString : cLanguage.SUPERMESSAGE___MAIN_PLAYER_LOST_JOYPAD___DEFAULT;
            sync_XboxOne();
        }
    }

    public void sync_XboxOne()
    {
    }

    public override bool button_HandleClick(cGUIButton bIn, cClickInfo clickInfoIn)
    {
        return false;
    }

    public void Update()
    {
        base.Update();

        if (!mIsActive)
        {
            return;
        }

        if(mType == TYPE_MAINPLAYER_LOSTJOYPAD)
        {
            if (cUtil.isConsole())
            {
                // On console the window closes as soon as the main player's joypad wrapper has a
                // device again, then forces GUI navigation to look for a new current button.
                if (cPlayer.getMainPlayer().mInputManager_Mem.mJoypadWrapper.mJoypadDevice != null)
                {
                    setActive(false, true);
                    cUtil.log("LOOKING FOR NEW!!");
                    cPlayer.getMainPlayer().mInputManager_Mem.mJoypadWrapper.guiNav_ProcessComeIntoScope_ForceLookForNew(false);
                    cUtil.log("LOOKING FOR NEW!! has one=" + (cPlayer.getMainPlayer().mInputManager_Mem.mJoypadWrapper.mGUINav_CurrentButton != null).ToString());
                }
            }
            else
            {
                int startingIndex = 0;
                while (true) //This prioritizes the ones that have joysticks on them, even if the first one even doesn't have a joystick.
                {
                    // startingIndex advances through the ref argument. The loop ends only when no
                    // further joypad is detected, assigning each one it finds to the main player
                    // and closing the window.
                    cJoypadDevice joypad = cJoypadDeviceAssigner.getNextDetected_ONLY_Joypad(ref startingIndex);
                    if (joypad == null)
                    {
                        break;
                    }
                    cJoypadDeviceAssigner.setJoypad_BeingUsed(joypad, cPlayer.getMainPlayer());
                    cGameChanger.player_FinalForceSyncAllJoypadAssignments(true);
                    setActive(false, true);
                }
            }
        }
        // Both Xbox variants route input to input_HandleXboxOneSpecial every frame while the
        // window is shown.
        if (mType == TYPE_MAINPLAYER_LOSTJOYPAD_XBOXSPECIAL || mType == TYPE_MAINPLAYER_LOSTJOYPAD_XBOXSPECIAL_QUITPROMPT)
        {
            input_HandleXboxOneSpecial();
        }
    }
}
