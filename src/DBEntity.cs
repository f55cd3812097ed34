/*
 * Builds the creature table in init and derives the hunting journal's list from it, keeping table
 * order and leaving out records whose mHuntingJournal_IncludedInHuntingJournal is false.
 * getSafe_HuntingJournal then reads that list by position.
 */
using System.Collections.Generic;

/// <summary>
/// Every kind of creature, and the hunting journal's order of them.
/// </summary>
public static class DBEntity
{
    public static cEntityData[] mData;
    public static int mTotal;
    public static cEntityData[] mHuntingJournal_OrderedEntityData;
    public static int mHuntingJournal_OrderedEntityData_Total;

    public static void init()
    {
        mData = new cEntityData[]
        {
            new cEntityData("Slime", 10),
            new cEntityData("Rat", 10),
            new cEntityData("Bat", 8),
            new cEntityData("Wolf", 6),
            new cEntityData("Boar", 6),
            new cEntityData("Goblin", 8),
            new cEntityData("Spider", 8),
            new cEntityData("Skeleton", 5),
            new cEntityData("Bandit", 5),
            new cEntityData("Ghost", 4),
            new cEntityData("Troll", 3),
            new cEntityData("Dragon", 1),
            new cEntityData("Training Dummy", 1, false),
        };
        mTotal = mData.Length;

        List<cEntityData> ordered = new List<cEntityData>();
        for (int i = 0; i < mTotal; i++)
        {
            if (mData[i].mHuntingJournal_IncludedInHuntingJournal) { ordered.Add(mData[i]); }
        }
        mHuntingJournal_OrderedEntityData = ordered.ToArray();
        mHuntingJournal_OrderedEntityData_Total = mHuntingJournal_OrderedEntityData.Length;
    }

    public static cEntityData getSafe_HuntingJournal(int indexIn)
    {
        // Any index out of range gives null; before init the total is 0, so every index does.
        if ((indexIn < 0) || (indexIn >= mHuntingJournal_OrderedEntityData_Total)) { return null; }
        return mHuntingJournal_OrderedEntityData[indexIn];
    }
}
