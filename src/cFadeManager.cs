/*
 * A full-screen fade run as a three-state machine that updateManual advances each frame. Alpha
 * rises to 1, the stored action runs once, then alpha falls back to 0 at the same rate. Only one
 * action is held, so a new request replaces a pending one and continues from the current alpha.
 */
using UnityEngine;

/// <summary>
/// Fades the screen to black, runs the requested action once black, then fades back over the
/// same time.
/// </summary>
public class cFadeManager
{
    public const int STATE_NONE = 0;
    public const int STATE_FADING_TO_BLACK = 1;
    public const int STATE_FADING_FROM_BLACK = 2;

    public static int mState = STATE_NONE;
    public static float mAlpha;
    public static float mFadeTime;
    public static cAction mAction;

    public static void request_FadeToBlack(float timeIn, cAction actionIn)
    {
        mState = STATE_FADING_TO_BLACK;
        mFadeTime = timeIn;
        mAction = actionIn;
    }

    public static bool isCurrentlyFadingToBlack()
    {
        return mState == STATE_FADING_TO_BLACK;
    }

    public static bool isCurrentlyFadingFromBlack_AndKindaVeryDarkStill()
    {
        return mState == STATE_FADING_FROM_BLACK && mAlpha > 0.5f;
    }

    static float getStep()
    {
        // Fraction of the fade covered this frame: a 0.5 s fade at 0.02 s frames steps 0.04,
        // taking 25 frames; a zero time completes in one step.
        return mFadeTime > 0f ? Time.deltaTime / mFadeTime : 1f;
    }

    public static void updateManual()
    {
        if (mState == STATE_FADING_TO_BLACK)
        {
            mAlpha = Mathf.Min(1f, mAlpha + getStep());
            if (mAlpha >= 1f)
            {
                mState = STATE_FADING_FROM_BLACK;
                // The action is cleared and the state changed before it runs, so if the action
                // requests a new fade, that request's state and action survive.
                cAction a = mAction;
                mAction = null;
                if (a != null) a.execute();
            }
        }
        else if (mState == STATE_FADING_FROM_BLACK)
        {
            mAlpha = Mathf.Max(0f, mAlpha - getStep());
            if (mAlpha <= 0f) mState = STATE_NONE;
        }
    }
}
