/*
 * The fade speed is set from the volume at request time, so 1.0 over 2 seconds falls by 0.5 per
 * second each time updateManual runs.
 */
using UnityEngine;

/// <summary>
/// The music's volume, which can be faded to silence.
/// </summary>
public class cAudioMusic
{
    public static float mVolume = 1f;
    public static float mFadeSpeed;
    public static bool mIsFadingToSilent;

    public static void fade_RequestFadeToSilent(bool immediateIn, float timeIn)
    {
        mIsFadingToSilent = true;
        if (immediateIn || timeIn <= 0f)
        {
            mVolume = 0f;
            return;
        }
        mFadeSpeed = mVolume / timeIn;
    }

    public static void updateManual()
    {
        if (!mIsFadingToSilent) return;
        mVolume = Mathf.MoveTowards(mVolume, 0f, mFadeSpeed * Time.deltaTime);
    }
}
