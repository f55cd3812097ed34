/// <summary>
/// Requests that change the game's state: using items, selling, opening locks.
/// </summary>
public static partial class cGameChanger
{
    /// <summary>
    /// Equipment goes into its slot (the item it replaces goes back to the inventory; using an
    /// equipped item takes it off). Anything else is used up one at a time.
    /// </summary>
    public static void item_RequestUseItem(cItem itemIn, cEntity entityIn)
    {
        if ((itemIn == null) || (itemIn.mItemData == null) || (entityIn == null) || (entityIn.mPlayerData == null)) { return; }
        cPlayerData pd = entityIn.mPlayerData;

        if (itemIn.mItemData.isEquipment())
        {
            int slot = itemIn.mItemData.mEquipSlot;
            cItem replaced = pd.mEquipment[slot];
            if (System.Object.ReferenceEquals(replaced, itemIn))
            {
                pd.mEquipment[slot] = null;
                pd.mInventory.Add(itemIn);
            }
            else
            {
                if (itemIn.mCount > 1)
                {
                    itemIn.mCount--;
                    itemIn = new cItem(itemIn.mItemData, 1);
                }
                else
                {
                    pd.mInventory.Remove(itemIn);
                }
                pd.mEquipment[slot] = itemIn;
                if (replaced != null) { pd.mInventory.Add(replaced); }
            }
        }
        else
        {
            itemIn.mCount--;
            if (itemIn.mCount <= 0) { pd.mInventory.Remove(itemIn); }
        }

        cWindow_Inventory.syncAll();
    }

    /// <summary>
    /// Uses the first stack of that kind in the entity's inventory, if it has one.
    /// </summary>
    public static void item_RequestUseItem(cItemData itemDataIn, cEntity entityIn)
    {
        if ((itemDataIn == null) || (entityIn == null) || (entityIn.mPlayerData == null)) { return; }
        cItem item = entityIn.mPlayerData.mInventory.Find(i => i.mItemData == itemDataIn);
        if (item != null)
        {
            item_RequestUseItem(item, entityIn);
        }
    }

    public static float shop_GetSellPrice(cPlayerData playerDataIn, cItemData itemDataIn, int countIn, object sourceCharacterIn)
    {
        if (itemDataIn == null) { return 0f; }
        return itemDataIn.mValue / 2f * countIn;
    }

    /// <summary>
    /// True when the lock is open for the entity's player: it is met (or forced) now, or its
    /// recipe was unlocked before. Opening a recipe's lock records the recipe in the player data.
    /// </summary>
    public static bool lock_RequestUnlock_ReturnTrueForUnlocked(cLock lockIn, cEntity entityIn, bool forceIn, bool logIn)
    {
        if (lockIn == null) { return true; }
        cPlayerData pd = (entityIn != null) ? entityIn.mPlayerData : null;
        if (pd == null) { return false; }

        cRecipeData r = lockIn.mLinkedRecipe;
        if ((r != null) && pd.mRecipesUnlocked.Contains(r.mName)) { return true; }
        if (!forceIn && !lockIn.isMetBy(pd)) { return false; }

        if (r != null)
        {
            pd.mRecipesUnlocked.Add(r.mName);
            if (logIn) { cUtil.log("Recipe unlocked: " + r.mName); }
        }
        return true;
    }
}
