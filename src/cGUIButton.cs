/*
 * Wraps a UI transform as a window button. It finds a TextMeshPro label on the object or on a
 * child named text, ensures a CanvasGroup exists, and records the starting local position and
 * scaled size. Alpha and position are never set directly; each gets a target, and updateManual
 * moves toward it every frame at a fixed rate, so the owner must call updateManual for fades and
 * moves to happen. Hit tests use the cached pixel size, which recalcPixelSize refreshes after any
 * resize or rescale.
 */
using UnityEngine;
using TMPro;

/// <summary>
/// Wraps a UI object as a clickable button of a window: its label, its alpha (through a
/// CanvasGroup) and its movement.
/// </summary>
public class cGUIButton
{
    public const float ALPHA_SPEED_PERSECOND = 4f;
    public const float MOVEMENT_SPEED_PERSECOND = 2000f;

    public GameObject mGameObject;
    public RectTransform mRectTransform;
    public cWindow mParentWindow;
    public cGUIButton_JoypadExtension mExtension_Joypad;
    public TextMeshProUGUI mText;
    public CanvasGroup mCanvasGroup;
    public Vector2 mPixelSize;
    /// <summary>
    /// Slot number used by subclasses; stays -1 when none is assigned.
    /// </summary>
    public int mIndex = -1;

    public float mAlpha_Target;
    public float mAlpha_SpeedMult = 1f;

    public Vector3 mOriginalLocalPosition;
    public bool mMovement_IsMoving;
    public Vector3 mMovement_TargetLocalPosition;
    public float mMovement_SpeedMult = 1f;

    public cGUIButton(cWindow parentWindowIn, Transform tIn)
    {
        mParentWindow = parentWindowIn;
        mGameObject = tIn.gameObject;
        mRectTransform = (RectTransform)tIn;
        mOriginalLocalPosition = tIn.localPosition;

        mText = tIn.GetComponent<TextMeshProUGUI>();
        if (mText == null)
        {
            Transform t = tIn.Find("text");
            if (t) mText = t.GetComponent<TextMeshProUGUI>();
        }

        mCanvasGroup = tIn.GetComponent<CanvasGroup>();
        if (mCanvasGroup == null) mCanvasGroup = mGameObject.AddComponent<CanvasGroup>();
        // The target starts at the current alpha, so nothing fades until a new target is set.
        mAlpha_Target = mCanvasGroup.alpha;

        recalcPixelSize();
    }

    public bool isActive()
    {
        // A button fading out counts as inactive once its target is 0, even while it is still
        // visible.
        return mGameObject != null && mGameObject.activeInHierarchy && mAlpha_Target > 0f;
    }

    public void setActive(bool targetIn)
    {
        mGameObject.SetActive(targetIn);
    }

    public void recalcPixelSize()
    {
        // Size times the transform's own local scale; scaling of parent objects is not included.
        mPixelSize = new Vector2(mRectTransform.sizeDelta.x * mRectTransform.localScale.x,
                                 mRectTransform.sizeDelta.y * mRectTransform.localScale.y);
    }

    public bool isPointInside(Vector2 pixelPosIn)
    {
        Vector3 p = mRectTransform.position;
        // Treats the transform position as the box centre, with Abs letting a negative scale still
        // form a box; a 200 by 50 button at (400, 300) accepts x from 300 to 500 and y from 275 to
        // 325.
        return Mathf.Abs(pixelPosIn.x - p.x) <= Mathf.Abs(mPixelSize.x) * 0.5f
            && Mathf.Abs(pixelPosIn.y - p.y) <= Mathf.Abs(mPixelSize.y) * 0.5f;
    }

    public void setText(string sIn)
    {
        if (mText) mText.text = sIn;
    }

    public void setText(ref string sIn)
    {
        setText(sIn);
    }

    public void alphaChanger_Set(float targetIn, float speedMultIn = 1f)
    {
        mAlpha_Target = targetIn;
        mAlpha_SpeedMult = speedMultIn;
    }

    protected void movement_Set(Vector3 localPositionIn, float speedMultIn)
    {
        mMovement_TargetLocalPosition = localPositionIn;
        mMovement_SpeedMult = speedMultIn;
        mMovement_IsMoving = true;
    }

    public virtual void updateManual()
    {
        if (mCanvasGroup.alpha != mAlpha_Target)
        {
            // MoveTowards caps the change per frame and never overshoots; at speed mult 1 a full
            // fade from 0 to 1 takes 0.25 s.
            mCanvasGroup.alpha = Mathf.MoveTowards(mCanvasGroup.alpha, mAlpha_Target, ALPHA_SPEED_PERSECOND * mAlpha_SpeedMult * Time.deltaTime);
        }

        if (mMovement_IsMoving)
        {
            float step = MOVEMENT_SPEED_PERSECOND * mMovement_SpeedMult * Time.deltaTime;
            Vector3 p = mRectTransform.localPosition;
            // Each axis moves up to step on its own, so a diagonal move is faster than the set
            // speed and the two axes can arrive on different frames.
            p.x = Mathf.MoveTowards(p.x, mMovement_TargetLocalPosition.x, step);
            p.y = Mathf.MoveTowards(p.y, mMovement_TargetLocalPosition.y, step);
            mRectTransform.localPosition = p;
            // Exact equality is reached because MoveTowards returns the target itself once it is
            // within one step.
            if (p.x == mMovement_TargetLocalPosition.x && p.y == mMovement_TargetLocalPosition.y) mMovement_IsMoving = false;
        }
    }

    public cGUIButton_JoypadExtension joypad_CreateExtension(float cursorScaleXIn, float cursorScaleYIn)
    {
        // Replaces any extension created earlier for this button.
        mExtension_Joypad = new cGUIButton_JoypadExtension(this, cursorScaleXIn, cursorScaleYIn);
        return mExtension_Joypad;
    }
}
