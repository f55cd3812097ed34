/// <summary>
/// Every achievement. Whether each was ever achieved is kept in the config
/// (getSavedFlags/setSavedFlags).
/// </summary>
public static class DBAchievement
{
    public static cAchievementData[] mData;
    public static int mTotal;

    public static void init()
    {
        DBAchievementTQ.aJournalComplete_Hunting = new cAchievementData(0, "Complete the Hunting Journal");
        DBAchievementTQ.aJournalComplete_Fishing = new cAchievementData(1, "Complete the Fishing Journal");
        DBAchievementTQ.aJournalComplete_Item = new cAchievementData(2, "Complete the Item Journal");

        mData = new cAchievementData[]
        {
            DBAchievementTQ.aJournalComplete_Hunting,
            DBAchievementTQ.aJournalComplete_Fishing,
            DBAchievementTQ.aJournalComplete_Item,
        };
        mTotal = mData.Length;
    }

    public static cAchievementData getSafe(int indexIn)
    {
        if ((indexIn < 0) || (indexIn >= mTotal)) { return null; }
        return mData[indexIn];
    }

    /// <summary>
    /// Marks the achievement for this session and for good. The first time, it is unlocked on the
    /// platform and, when saveIn, the config is saved.
    /// </summary>
    public static void processAchievement(cAchievementData achievementIn, bool saveIn)
    {
        if (achievementIn == null) { return; }
        achievementIn.mHasBeenAchieved_ThisSession = true;
        if (achievementIn.mHasBeenAchieved_OnceAndSaved) { return; }

        achievementIn.mHasBeenAchieved_OnceAndSaved = true;
        cUtil.log("Achievement: " + achievementIn.mName);
        cGOG.achievement_Unlock(achievementIn);
        if (saveIn)
        {
            cConfigManager.saveConfig();
        }
    }

    public static bool[] getSavedFlags()
    {
        bool[] flags = new bool[mTotal];
        for (int i = 0; i < mTotal; i++)
        {
            flags[i] = mData[i].mHasBeenAchieved_OnceAndSaved;
        }
        return flags;
    }

    public static void setSavedFlags(bool[] flagsIn)
    {
        for (int i = 0; i < mTotal; i++)
        {
            mData[i].mHasBeenAchieved_OnceAndSaved = (flagsIn != null) && (i < flagsIn.Length) && flagsIn[i];
        }
    }
}
