/*
 * init builds the item table from fixed records, a power gem fitted for the weapon slot and eight
 * generated fish, then derives the item journal's list from the records still flagged for it.
 * getSafe_ByName looks records up, syncFromPlayerData sets each record's found flag for the
 * current game, and sprite_Get makes a named sprite.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Every kind of item (fish included), and the item journal's list.
/// </summary>
public static class DBItem
{
    public static cItemData[] mData;
    public static int mTotal;
    public static cItemData[] mItemArray_ItemCollecting_Journal;
    public static int mItemArray_ItemCollecting_Journal_TotalCount;

    public static void init()
    {
        cItemData gem = new cItemData("Power Gem", 40);
        gem.mCraftData_CanBeNull = new cItemData_CraftData();
        gem.mCraftData_CanBeNull.mPowerGem_CompatibleEquipSlot = cItemData.EQUIPSLOT_WEAPON;

        List<cItemData> items = new List<cItemData>
        {
            new cItemData("Wooden Sword", 10, cItemData.EQUIPSLOT_WEAPON, 1),
            new cItemData("Iron Sword", 60, cItemData.EQUIPSLOT_WEAPON, 12),
            new cItemData("Leather Armour", 30, cItemData.EQUIPSLOT_ARMOUR, 4),
            new cItemData("Chain Mail", 120, cItemData.EQUIPSLOT_ARMOUR, 30),
            new cItemData("Leather Cap", 15, cItemData.EQUIPSLOT_HELMET, 2),
            new cItemData("Silver Ring", 200, cItemData.EQUIPSLOT_RING, 60),
            new cItemData("Health Potion", 20),
            new cItemData("Bread", 4),
            new cItemData("Iron Ore", 8),
            gem,
        };

        string[] fishNames = { "Minnow", "Perch", "Trout", "Carp", "Pike", "Catfish", "Salmon", "Golden Koi" };
        // Parallel to fishNames; the loop runs by fishNames.Length, so a shorter array here would
        // throw IndexOutOfRangeException.
        int[] fishCatchesForComplete = { 10, 8, 6, 6, 5, 4, 3, 1 };
        for (int i = 0; i < fishNames.Length; i++)
        {
            // The second argument grows by 5 per fish: Minnow gets 5, and Golden Koi at i = 7 gets
            // 40.
            cItemData fish = new cItemData(fishNames[i], 5 + (i * 5));
            // Fish are kept out of the item journal.
            fish.mItemCollecting_IncludedInJournal = false;
            fish.mFishingData = new cFishingData(fish, fishCatchesForComplete[i]);
            items.Add(fish);
        }

        mData = items.ToArray();
        mTotal = mData.Length;

        List<cItemData> journal = new List<cItemData>();
        for (int i = 0; i < mTotal; i++)
        {
            if (mData[i].mItemCollecting_IncludedInJournal) { journal.Add(mData[i]); }
        }
        mItemArray_ItemCollecting_Journal = journal.ToArray();
        mItemArray_ItemCollecting_Journal_TotalCount = mItemArray_ItemCollecting_Journal.Length;
    }

    public static cItemData getSafe_ByName(string nameIn)
    {
        for (int i = 0; i < mTotal; i++)
        {
            // Linear search by exact, case-sensitive name; it returns the first match, or null if
            // none matches or init has not run.
            if (mData[i].mName == nameIn) { return mData[i]; }
        }
        return null;
    }

    /// <summary>
    /// Sets mCurrentGame_HasFoundOne of every item from the game's player data (none when null).
    /// </summary>
    public static void syncFromPlayerData(cPlayerData playerDataIn)
    {
        for (int i = 0; i < mTotal; i++)
        {
            // Null player data clears every flag instead of leaving the previous game's values.
            mData[i].mCurrentGame_HasFoundOne = (playerDataIn != null) && playerDataIn.mItemsFound.Contains(mData[i].mName);
        }
    }

    //No art ships with the records: each gets a placeholder sprite named after it.
    public static Sprite sprite_Get(string nameIn)
    {
        // Each call makes a new Sprite.
        return new Sprite { name = nameIn };
    }
}
