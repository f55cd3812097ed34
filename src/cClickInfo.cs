/// <summary>
/// Who clicked and how: a joypad click carries its wrapper and whether L1 or R1 was the button.
/// </summary>
public class cClickInfo
{
    public cInputManager_JoypadWrapper mJoypad;
    public bool mJoypad_L1;
    public bool mJoypad_R1;
    public cPlayer mSourcePlayer;
}
