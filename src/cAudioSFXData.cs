/// <summary>
/// A sound effect, known by its name.
/// </summary>
public class cAudioSFXData
{
    public string mName;

    public cAudioSFXData(string nameIn)
    {
        mName = nameIn;
    }
}
