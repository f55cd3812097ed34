/// <summary>
/// Plays sound effects. There is no audio output here, so it keeps the last sound played and a
/// count of plays.
/// </summary>
public class cAudioSFX
{
    public static cAudioSFXData mLastPlayed;
    public static float mLastPlayed_Volume;
    public static int mPlayCount;

    public static void play(cAudioSFXData sfxIn, float volumeIn = 1f)
    {
        if (sfxIn == null) return;
        mLastPlayed = sfxIn;
        mLastPlayed_Volume = volumeIn;
        mPlayCount++;
    }
}
