/*
 * Collects the items in DBItem that carry fishing data into the array the fishing journal lists,
 * and checks whether every listed fish has reached its catch goal.
 */
using System.Collections.Generic;

/// <summary>
/// The fish that the fishing journal lists: every item with fishing data.
/// </summary>
public static class cFishingGameManager
{
    public static cItemData[] mFishingJournal_TotalFish_ItemDataArray;
    public static int mFishingJournal_TotalFish_ItemDataArray_Total;

    /// <summary>
    /// Reads DBItem as it stands at the call, so items added afterwards are absent until it runs
    /// again.
    /// </summary>
    public static void init()
    {
        List<cItemData> fish = new List<cItemData>();
        for (int i = 0; i < DBItem.mTotal; i++)
        {
            if (DBItem.mData[i].mFishingData != null) { fish.Add(DBItem.mData[i]); }
        }
        mFishingJournal_TotalFish_ItemDataArray = fish.ToArray();
        mFishingJournal_TotalFish_ItemDataArray_Total = mFishingJournal_TotalFish_ItemDataArray.Length;
    }

    /// <summary>
    /// Recomputes every fish's completion on each call; an empty list returns true.
    /// </summary>
    public static bool fishingJournal_HaveAllEntriesBeenComplete_Slow()
    {
        for (int i = 0; i < mFishingJournal_TotalFish_ItemDataArray_Total; i++)
        {
            if (cFormulaManagerTQ.journal_Fishing_CalcCompletion(mFishingJournal_TotalFish_ItemDataArray[i].mFishingData) < 1f)
            {
                return false;
            }
        }
        return true;
    }
}
