/*
 * Moves a static scene light colour toward a target colour each frame, one channel at a time.
 * setColor sets the target and can also jump straight to it.
 */
using UnityEngine;

/// <summary>
/// The scene's light colour, moving toward its target.
/// </summary>
public class cLightManager
{
    public const float COLOR_SPEED = 1f;

    public static Color mColor_Current = Color.white;
    public static Color mColor_Target = Color.white;

    public static void setColor(Color colorIn, bool immediateIn)
    {
        mColor_Target = colorIn;
        if (immediateIn) mColor_Current = colorIn;
    }

    public static void updateManual()
    {
        // At 60 frames per second the step is about 0.017, so a channel takes about one second to
        // go from 1 to 0. Each channel moves on its own, so channels with smaller gaps arrive
        // first.
        float step = COLOR_SPEED * Time.deltaTime;
        mColor_Current = new Color(Mathf.MoveTowards(mColor_Current.r, mColor_Target.r, step),
                                   Mathf.MoveTowards(mColor_Current.g, mColor_Target.g, step),
                                   Mathf.MoveTowards(mColor_Current.b, mColor_Target.b, step),
                                   Mathf.MoveTowards(mColor_Current.a, mColor_Target.a, step));
    }
}
