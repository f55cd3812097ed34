/// <summary>
/// Fishing part of an item record: the fish's journal goal.
/// </summary>
public class cFishingData
{
    /// <summary>
    /// Its mName is the key into the player's mFishCaught counts.
    /// </summary>
    public cItemData mItemData;
    public int mFishingJournal_CatchesForComplete = 1;

    public cFishingData(cItemData itemDataIn, int catchesForCompleteIn)
    {
        mItemData = itemDataIn;
        mFishingJournal_CatchesForComplete = catchesForCompleteIn;
    }

    /// <summary>
    /// Null player data, or no catch recorded for this fish, counts as zero.
    /// </summary>
    public int getTimesCaught(cPlayerData playerDataIn)
    {
        int caught;
        if ((playerDataIn == null) || !playerDataIn.mFishCaught.TryGetValue(mItemData.mName, out caught)) { return 0; }
        return caught;
    }

    public bool hasCaughtOne()
    {
        // Reads the main player's current data through cFormulaManagerTQ; with none loaded the
        // count is 0, so this returns false.
        return getTimesCaught(cFormulaManagerTQ.playerData_GetCurrent()) >= 1;
    }
}
