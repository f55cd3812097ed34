/*
 * init builds the skills and the recipe table; it must run after DBItem.init, since result items
 * are looked up by item name and a name that is not found gives a null item. A recipe name can
 * differ from its item, as "Healing Brew" makes "Health Potion", and a null skill makes a recipe
 * universal.
 */
using System.Collections.Generic;

/// <summary>
/// Every crafting recipe and the skills they belong to.
/// </summary>
public static class DBRecipe
{
    public static cRecipeData[] mData;
    public static int mTotal;

    public static cSkillData mSkill_Smithing;
    public static cSkillData mSkill_Cooking;

    public static void init()
    {
        mSkill_Smithing = new cSkillData("Smithing");
        mSkill_Cooking = new cSkillData("Cooking");

        mData = new cRecipeData[]
        {
            new cRecipeData("Wooden Sword", DBItem.getSafe_ByName("Wooden Sword"), mSkill_Smithing),
            new cRecipeData("Iron Sword", DBItem.getSafe_ByName("Iron Sword"), mSkill_Smithing, 5),
            new cRecipeData("Chain Mail", DBItem.getSafe_ByName("Chain Mail"), mSkill_Smithing, 10),
            new cRecipeData("Bread", DBItem.getSafe_ByName("Bread"), mSkill_Cooking),
            new cRecipeData("Healing Brew", DBItem.getSafe_ByName("Health Potion"), mSkill_Cooking, 3, true),
            new cRecipeData("Leather Cap", DBItem.getSafe_ByName("Leather Cap"), null),
        };
        mTotal = mData.Length;
    }

    /// <summary>
    /// Fills arrOut with the recipes of the skill plus the universal ones (every recipe when the
    /// filter is null) and returns how many there are.
    /// </summary>
    public static int calcTotalRecipesRelatedToSkill(cSkillData filterIn, ref cRecipeData[] arrOut)
    {
        List<cRecipeData> found = new List<cRecipeData>();
        for (int i = 0; i < mTotal; i++)
        {
            // With Cooking as the filter, the list holds Bread, Healing Brew and the universal
            // Leather Cap: 3 recipes.
            if ((filterIn == null) || (mData[i].mSkill == null) || (mData[i].mSkill == filterIn))
            {
                found.Add(mData[i]);
            }
        }
        // arrOut is replaced by a new array rather than filled in, so the caller's old array is
        // left untouched.
        arrOut = found.ToArray();
        return arrOut.Length;
    }

    public static bool powerGem_IsCompatibleWithItem(cItemData gemIn, cItem itemIn)
    {
        if ((gemIn == null) || (gemIn.mCraftData_CanBeNull == null)) { return false; }
        if ((itemIn == null) || (itemIn.mItemData == null) || !itemIn.mItemData.isEquipment()) { return false; }
        int slot = gemIn.mCraftData_CanBeNull.mPowerGem_CompatibleEquipSlot;
        // A gem fitted for EQUIPSLOT_NONE suits any equipment; the weapon-only gem here suits Iron
        // Sword but not Chain Mail.
        return (slot == cItemData.EQUIPSLOT_NONE) || (slot == itemIn.mItemData.mEquipSlot);
    }
}
