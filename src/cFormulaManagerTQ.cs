using UnityEngine;

/// <summary>
/// Journal progress, read from the current game's player data (the main player's character).
/// Each is 0 to 1.
/// </summary>
public static class cFormulaManagerTQ
{
    public static cPlayerData playerData_GetCurrent()
    {
        cPlayer p = cPlayer.getMainPlayer();
        if ((p == null) || (p.mCurrentlyControllingEntity == null)) { return null; }
        return p.mCurrentlyControllingEntity.mPlayerData;
    }

    public static float journal_EntityHunting_CalcCompletion(cEntityData entityDataIn)
    {
        cPlayerData pd = playerData_GetCurrent();
        int kills;
        if ((entityDataIn == null) || (pd == null) || !pd.mKills.TryGetValue(entityDataIn.mName, out kills)) { return 0f; }
        return Mathf.Min(1f, (float)kills / Mathf.Max(1, entityDataIn.mHuntingJournal_KillsForComplete));
    }

    /// <summary>
    /// A recipe is complete once it is unlocked and its result has been found (crafted) in this game.
    /// </summary>
    public static float journal_Crafting_CalcCompletion(cRecipeData recipeIn)
    {
        cPlayerData pd = playerData_GetCurrent();
        if ((recipeIn == null) || (recipeIn.mResult == null) || (pd == null) || recipeIn.isLocked()) { return 0f; }
        return pd.mItemsFound.Contains(recipeIn.mResult.mName) ? 1f : 0f;
    }

    public static float journal_Fishing_CalcCompletion(cFishingData fishingDataIn)
    {
        if (fishingDataIn == null) { return 0f; }
        int caught = fishingDataIn.getTimesCaught(playerData_GetCurrent());
        return Mathf.Min(1f, (float)caught / Mathf.Max(1, fishingDataIn.mFishingJournal_CatchesForComplete));
    }
}
