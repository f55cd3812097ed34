/// <summary>
/// The game's sound effects.
/// </summary>
public class cAudioSFXTQ
{
    /// <summary>
    /// Shared instances, each built once when the class is first used; callers pass these same
    /// objects to cAudioSFX.play.
    /// </summary>
    public static cAudioSFXData sGUI_PressStart = new cAudioSFXData("GUI_PressStart");
    public static cAudioSFXData sGUI_EnterGame = new cAudioSFXData("GUI_EnterGame");
    public static cAudioSFXData sGUI_Back = new cAudioSFXData("GUI_Back");
}
