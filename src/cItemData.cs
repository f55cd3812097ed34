using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// Crafting data of an item that is used on other items (a power gem): the equip slot it fits,
/// or EQUIPSLOT_NONE for any equipment.
/// </summary>
public class cItemData_CraftData
{
    public int mPowerGem_CompatibleEquipSlot = cItemData.EQUIPSLOT_NONE;
}

/// <summary>
/// Database record of a kind of item.
/// </summary>
public class cItemData
{
    public const int EQUIPSLOT_NONE = -1;
    public const int EQUIPSLOT_WEAPON = 0;
    public const int EQUIPSLOT_ARMOUR = 1;
    public const int EQUIPSLOT_HELMET = 2;
    public const int EQUIPSLOT_RING = 3;
    public const int EQUIPSLOT_TOTAL = 4;

    public string mName;
    public Sprite mSprite;
    public int mValue;
    public int mEquipSlot = EQUIPSLOT_NONE;
    public int mDatabase_EquipmentLevel_NOTUSEDFORGAME_JUSTDATABASECALC;
    public bool mItemCollecting_IncludedInJournal = true;
    public cFishingData mFishingData;
    public cItemData_CraftData mCraftData_CanBeNull;

    //Set from the current game's player data (DBItem.syncFromPlayerData)
    public bool mCurrentGame_HasFoundOne;

    public cItemData(string nameIn, int valueIn, int equipSlotIn = EQUIPSLOT_NONE, int equipmentLevelIn = 0)
    {
        mName = nameIn;
        mValue = valueIn;
        mEquipSlot = equipSlotIn;
        mDatabase_EquipmentLevel_NOTUSEDFORGAME_JUSTDATABASECALC = equipmentLevelIn;
        mSprite = DBItem.sprite_Get(nameIn);
    }

    public bool isEquipment()
    {
        return mEquipSlot != EQUIPSLOT_NONE;
    }

    public string getName_NoQuotes_NoColor()
    {
        return Regex.Replace(mName, "<[^>]*>", "").Replace("\"", "");
    }
}
