/// <summary>
/// Joypad requests of cGameChanger.
/// </summary>
public static partial class cGameChanger
{
    /// <summary>
    /// After pads changed hands: drops links that no longer go both ways, gives each player's pad
    /// its saved mapping and, when asked, moves each player's joypad to its top window.
    /// </summary>
    public static void player_FinalForceSyncAllJoypadAssignments(bool guiNav_ForceLookForNewIn)
    {
        if (cPlayer.mStaticContainer == null) return;
        for (int i = 0; i < cPlayer.mStaticContainer.Length; i++)
        {
            cPlayer p = cPlayer.mStaticContainer[i];
            cInputManager_JoypadWrapper jw = p.mInputManager_Mem.mJoypadWrapper;
            if (jw.mJoypadDevice != null && jw.mJoypadDevice.mAssignedPlayer != p)
            {
                jw.mJoypadDevice = null;
            }
            if (jw.mJoypadDevice == null) continue;

            cJoypadDeviceAssigner.joypad_NotifyJoined(jw.mJoypadDevice);
            if (guiNav_ForceLookForNewIn)
            {
                jw.guiNav_ProcessComeIntoScope_ForceLookForNew(false);
            }
        }
    }
}
