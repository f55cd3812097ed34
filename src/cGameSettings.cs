/*
 * Static values read elsewhere in the game: tile size in Unity units, cheat and touch-input
 * switches, journal sprite scales per context, the main menu lighting colors before and after
 * "press start", the speedrun flag with its clock, and the atlas holding key sprites.
 */
using UnityEngine;
using UnityEngine.U2D;

/// <summary>
/// Game-wide settings and the run's speedrun clock.
/// </summary>
public static class cGameSettings
{
    public const float UNITY_TILEW = 1f;
    public const float UNITY_TILEH = 1f;

    public static bool CHEAT_IMMORTAL = false;
    public static bool INPUT_TOUCH_USETOUCHINSTEADOFMOUSE = false;

    public static Vector3 GUI_JOURNAL_SPRITESCALE_ENTITY_HUNTING = new Vector3(0.5f, 0.5f, 1f);
    public static Vector3 GUI_JOURNAL_SPRITESCALE_CRAFTING = new Vector3(1f, 1f, 1f);
    public static Vector3 GUI_JOURNAL_SPRITESCALE_FISHING = new Vector3(1f, 1f, 1f);

    public static Color MAINMENU_LIGHTING_COLOR_PRESSTART = new Color(0.35f, 0.35f, 0.5f, 1f);
    public static Color MAINMENU_LIGHTING_COLOR_AFTER = new Color(1f, 1f, 1f, 1f);

    public static bool MODE_SPEEDRUN = false;
    /// <summary>
    /// Hours, minutes and seconds are separate fields, like the speedrun fields of the save file.
    /// </summary>
    public static int SPEEDRUN_TIME_H;
    public static int SPEEDRUN_TIME_M;
    public static float SPEEDRUN_TIME_S;

    public static SpriteAtlas mSpriteAtlas_KeySprites;
}
