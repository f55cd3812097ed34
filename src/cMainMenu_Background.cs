using UnityEngine;

/// <summary>
/// The main menu's background: it zooms in on press start and eases back out once past it.
/// </summary>
public class cMainMenu_Background
{
    public const float ZOOM_PRESSSTART = 1.15f;
    public const float ZOOM_AFTER = 1f;
    public const float ZOOM_SPEED = 0.5f;

    public static bool mIsOnPressStart = true;
    public static float mZoom = ZOOM_PRESSSTART;

    public static void setOnPressStart(bool valIn)
    {
        mIsOnPressStart = valIn;
    }

    public static void updateManual()
    {
        mZoom = Mathf.MoveTowards(mZoom, mIsOnPressStart ? ZOOM_PRESSSTART : ZOOM_AFTER, ZOOM_SPEED * Time.deltaTime);
    }
}
