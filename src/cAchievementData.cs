/// <summary>
/// Database record of an achievement (a goal in the journal).
/// </summary>
public class cAchievementData
{
    public int mIndexInDatabase;
    public string mName;
    public bool mHasBeenAchieved_OnceAndSaved;
    public bool mHasBeenAchieved_ThisSession;

    public cAchievementData(int indexIn, string nameIn)
    {
        mIndexInDatabase = indexIn;
        mName = nameIn;
    }

    public override string ToString()
    {
        return mIndexInDatabase + " (" + mName + ")";
    }
}
