/*
 * Base MonoBehaviour for GUI windows, holding open state, screen placement and a container of
 * buttons. setActive drives the lifecycle: opening runs fullyInit, onActivated, an optional fade
 * and a notice to cGUIManager. Closing an open window runs onDeactivated and its own notice. The
 * crafting and equipment windows build their buttons in fullyInit through the create helpers,
 * which register each one so hit tests, updates and pixel-size passes reach it. Placement either
 * snaps to an anchor fraction of the screen or slides in from the left, stepped by Update.
 */
using UnityEngine;

/// <summary>
/// Base of every window: activation, placement on screen, its buttons and the hooks that the GUI
/// manager and the joypad call.
/// </summary>
public class cWindow : MonoBehaviour
{
    /// <summary>
    /// In the base cancel handler, only the non-critical and critical types close themselves; a
    /// normal window ignores cancel unless a subclass overrides it.
    /// </summary>
    public const int WINDOWTYPE_NORMAL = 0;
    public const int WINDOWTYPE_NONCRITICAL = 1;
    public const int WINDOWTYPE_CRITICAL = 2;
    /// <summary>
    /// Seconds any slide-in lasts: the speed is the distance divided by this, so a wider window
    /// moves faster rather than taking longer.
    /// </summary>
    public const float AUTOMOVE_TIME = 0.2f;

    [System.NonSerialized] public Vector3 mOriginalLocalScale = Vector3.one;
    [System.NonSerialized] public int mWindowType;
    [System.NonSerialized] public bool mHasFullyInit;
    [System.NonSerialized] public bool mIsActive;
    [System.NonSerialized] public float mPositionAnchorX = 0.5f;
    [System.NonSerialized] public float mPositionAnchorY = 0.5f;
    [System.NonSerialized] public cPlayer mLinkedPlayer;
    [System.NonSerialized] public RectTransform mRectTransform;
    [System.NonSerialized] public Vector2 mTargetPosition;
    public bool mSmartBox_ShouldBeToTheLeft;
    public cGUIModule_CanvasGroupFader mCanvasGroupFader;
    [System.NonSerialized] public cContainer mContainer_Buttons = new cContainer();
    /// <summary>
    /// Once set, its pixel size stands for the window's width and height, and both the hit test and
    /// the default joypad pick skip it by reference.
    /// </summary>
    [System.NonSerialized] public cGUIButton mButton_Backdrop;
    [System.NonSerialized] public bool mJoypad_HasExtension;
    [System.NonSerialized] public float mJoypad_CursorPadding;

    bool mAutoMove_IsMoving;
    float mAutoMove_Speed;

    void rectTransform_Ensure()
    {
        // Cached lazily so any method can run before Awake; the cast throws if the object has no
        // RectTransform.
        if (mRectTransform == null) mRectTransform = (RectTransform)transform;
    }

    public void setActive(bool valIn, bool immediate = false)
    {
        rectTransform_Ensure();
        // The prior state decides two things: the fade runs only on a closed-to-open change, and
        // the close hooks run only for a window that was open. Opening an already open window
        // still reruns fullyInit, onActivated and the notice.
        bool wasActive = mIsActive;
        mIsActive = valIn;
        gameObject.SetActive(valIn);
        if (valIn)
        {
            // Runs first so onActivated overrides can use the buttons it builds; overrides return
            // early once mHasFullyInit is set.
            fullyInit();
            onActivated();
            if (!wasActive && !immediate && mCanvasGroupFader != null) mCanvasGroupFader.requestFade();
            cGUIManager.window_NotifyActivated(this);
        }
        else if (wasActive)
        {
            onDeactivated();
            cGUIManager.window_NotifyDeactivated(this);
        }
    }

    public void setActive_OverrideLinkedPlayer_ONLY_FOR_SHARED_WINDOWS(bool valIn, cPlayer playerIn)
    {
        // Set before activating so onActivated and the GUI manager already see the new owner.
        mLinkedPlayer = playerIn;
        setActive(valIn);
    }

    public void setPlayer(cPlayer playerIn)
    {
        mLinkedPlayer = playerIn;
    }

    public virtual void fullyInit()
    {
        mHasFullyInit = true;
    }

    public virtual void onActivated() { }

    public virtual void onDeactivated() { }

    public virtual void updateManual2()
    {
        for (int i = 0; i < mContainer_Buttons.mTotal; i++)
        {
            ((cGUIButton)mContainer_Buttons.get(i)).updateManual();
        }
    }

    public virtual bool button_HandleClick(cGUIButton bIn, cClickInfo clickInfoIn)
    {
        return false;
    }

    public virtual void button_HandleCancelOrBackRequest(cClickInfo clickInfoIn)
    {
        if (mWindowType == WINDOWTYPE_NONCRITICAL || mWindowType == WINDOWTYPE_CRITICAL)
        {
            setActive(false, true);
            sfx_PlayGenericBack();
        }
    }

    public virtual void button_HandleNewHoverFromJoypad(cGUIButton bIn, Vector2 positionIn) { }

    public virtual cGUIButton joypad_GetDefaultButtonFromJoypadComeIntoScope(bool isFromADifferentWindow = false, bool forceFromJoypadReEnterGame = false)
    {
        // Picks the first active button in creation order, never the backdrop; null when none is
        // active.
        for (int i = 0; i < mContainer_Buttons.mTotal; i++)
        {
            cGUIButton b = (cGUIButton)mContainer_Buttons.get(i);
            if (b != mButton_Backdrop && b.isActive()) return b;
        }
        return null;
    }

    public void joypad_CreateExtension(float cursorPaddingIn)
    {
        mJoypad_HasExtension = true;
        mJoypad_CursorPadding = cursorPaddingIn;
    }

    public void Update()
    {
        // Does nothing unless a slide-in is under way.
        if (!mAutoMove_IsMoving) return;
        rectTransform_Ensure();
        // Example: a window 400 wide starts at x -400 and heads for 960, so speed is 1360 / 0.2 =
        // 6800 px/s; at 60 fps each step is about 113 px, arriving in about 12 frames.
        float step = mAutoMove_Speed * Time.deltaTime;
        Vector3 p = mRectTransform.position;
        p.x = Mathf.MoveTowards(p.x, mTargetPosition.x, step);
        p.y = Mathf.MoveTowards(p.y, mTargetPosition.y, step);
        mRectTransform.position = p;
        if (p.x == mTargetPosition.x && p.y == mTargetPosition.y) mAutoMove_IsMoving = false;
    }

    //Position
    public void windowPosition_Set()
    {
        rectTransform_Ensure();
        mAutoMove_IsMoving = false;
        // Also cancels any slide-in. Example: anchors 1 and 0.5 on a 1920 by 1080 screen put the
        // pivot at 1920, 540.
        mTargetPosition = new Vector2(mPositionAnchorX * Screen.width, mPositionAnchorY * Screen.height);
        mRectTransform.position = mTargetPosition;
    }

    public void windowPosition_SetAutoMove_FromOffscreenToOnScreen()
    {
        rectTransform_Ensure();
        // The start is one full window width left of x 0 at the target height; the target comes
        // from the last windowPosition_Set or setTargetPosition, so one of them must run first.
        float w = cUtil.windowOrButtonPositionToScreen(getHalfW()) * 2f;
        Vector2 start = new Vector2(-w, mTargetPosition.y);
        mRectTransform.position = start;
        mAutoMove_Speed = Mathf.Abs(mTargetPosition.x - start.x) / AUTOMOVE_TIME;
        mAutoMove_IsMoving = true;
    }

    /// <summary>
    /// Puts the box beside targetIn, clear of the hovered window's button there (left of it when the
    /// window asks for that), vertically centred on it, then keeps it on screen. The box hangs from
    /// its top edge; yOffsetIn is the height needed below that edge and yExtraIn the height above it.
    /// </summary>
    public void windowPosition_MoveTo_EnsureBetween_LeftAndRight(Vector2 targetIn, cWindow hoverWindowIn, bool flipWhenOffscreenIn, float yExtraIn, float yOffsetIn)
    {
        rectTransform_Ensure();
        cGUIButton hoverButton = (hoverWindowIn != null) ? hoverWindowIn.getButtonAt(targetIn) : null;
        float halfW = cUtil.windowOrButtonPositionToScreen(getHalfW());
        // Gap from the target to the box centre is half the box plus half the hovered button.
        // Example: half width 150 and a button 64 wide give 182.
        float offsetX = cUtil.windowOrButtonPositionToScreen(getHalfW() + ((hoverButton != null) ? hoverButton.mPixelSize.x * 0.5f : 0f));
        float h = cUtil.windowOrButtonPositionToScreen(getH());
        float below = cUtil.windowOrButtonPositionToScreen(yOffsetIn);
        float above = cUtil.windowOrButtonPositionToScreen(yExtraIn);

        bool toTheLeft = (hoverWindowIn != null && hoverWindowIn.mSmartBox_ShouldBeToTheLeft);
        float x = targetIn.x + (toTheLeft ? -offsetX : offsetX);
        // Example on a 1920 wide screen: target x 1800 and gap 182 give 1982, whose right edge
        // 2132 is offscreen, so the box flips to 1618.
        if (flipWhenOffscreenIn && (x - halfW < 0f || x + halfW > Screen.width))
        {
            x = targetIn.x + (toTheLeft ? offsetX : -offsetX);
        }
        // The clamp still runs, so with flipping off, or when both sides overflow, the box is
        // pushed inside the screen edges.
        x = Mathf.Min(Mathf.Max(x, halfW), Screen.width - halfW);

        // The pivot sits half a box height above the target, then y is kept between yOffsetIn and
        // screen height minus yExtraIn; if those limits cross, the upper one wins.
        float y = targetIn.y + h * 0.5f;
        y = Mathf.Min(Mathf.Max(y, below), Screen.height - above);

        mRectTransform.position = new Vector2(x, y);
    }

    public void setTargetPosition(Vector2 positionIn)
    {
        mTargetPosition = positionIn;
    }

    public float getH()
    {
        if (mButton_Backdrop != null) return mButton_Backdrop.mPixelSize.y;
        rectTransform_Ensure();
        return mRectTransform.sizeDelta.y;
    }

    public float getHalfW()
    {
        if (mButton_Backdrop != null) return mButton_Backdrop.mPixelSize.x * 0.5f;
        rectTransform_Ensure();
        return mRectTransform.sizeDelta.x * 0.5f;
    }

    //Buttons
    public cGUIButton backdrop_Create(Transform tIn, string textIn = null)
    {
        mButton_Backdrop = button_CreateFromUIImageTransform(tIn, textIn);
        return mButton_Backdrop;
    }

    public cGUIButton button_CreateFromUIImageTransform(Transform tIn, string textIn = null, int indexIn = -1, int fontSize = 0)
    {
        if (tIn == null) return null;
        cGUIButton b = new cGUIButton(this, tIn);
        b.mIndex = indexIn;
        if (textIn != null) b.setText(textIn);
        mContainer_Buttons.add(b);
        return b;
    }

    public cGUIButton_GameSaveSlot button_CreateFromUIImageTransform_AsGameSaveSlot(Transform tIn, int indexIn, cGameSaveDataTQ gameSaveData = null, Transform subButtonTransformIn = null)
    {
        if (tIn == null) return null;
        cGUIButton_GameSaveSlot b = new cGUIButton_GameSaveSlot(this, tIn, indexIn, subButtonTransformIn);
        mContainer_Buttons.add(b);
        if (gameSaveData != null) b.syncToGameSave(null, gameSaveData, gameSaveData.isValid());
        return b;
    }

    public void buttons_RecalcAllPixelSizes()
    {
        for (int i = 0; i < mContainer_Buttons.mTotal; i++)
        {
            ((cGUIButton)mContainer_Buttons.get(i)).recalcPixelSize();
        }
    }

    /// <summary>
    /// The top-most (last added) active button under the point, the backdrop excepted.
    /// </summary>
    public cGUIButton getButtonAt(Vector2 pixelPosIn)
    {
        for (int i = mContainer_Buttons.mTotal - 1; i >= 0; i--)
        {
            cGUIButton b = (cGUIButton)mContainer_Buttons.get(i);
            if (b == mButton_Backdrop) continue;
            if (b.isActive() && b.isPointInside(pixelPosIn)) return b;
        }
        return null;
    }

    public void sfx_PlayGenericBack()
    {
        cAudioSFX.play(cAudioSFXTQ.sGUI_Back);
    }
}
