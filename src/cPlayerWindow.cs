using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The windows of one player in the current scene, and the requests that open and close them.
/// </summary>
public class cPlayerWindow
{
    public cPlayer mPlayer;

    public cWindow_SmartBoxModular_Main mWindow_SmartBoxMain;
    public cWindow_SmartBoxModular_Comparison mWindow_SmartBoxComparison;
    public cWindow_Inventory mWindow_Inventory;
    public cWindow_Equipment mWindow_Equipment;
    public cWindow_Crafting mWindow_Crafting;
    public cWindow_Journal mWindow_Journal;
    public cWindow_Shop mWindow_Shop;
    public cWindow mWindow_ShopConfirm;
    public cWindow mWindow_Drop;
    public cWindow mWindow_Hotbar;

    // Windows that the joypad can go to by pressing right from a window on the left.
    public cWindow[] mWindowArray_PossibleGUINavToRight = new cWindow[0];

    public cPlayerWindow(cPlayer playerIn)
    {
        mPlayer = playerIn;
    }

    public void collectSceneWindows()
    {
        mWindow_SmartBoxMain = Object.FindObjectOfType<cWindow_SmartBoxModular_Main>();
        mWindow_SmartBoxComparison = Object.FindObjectOfType<cWindow_SmartBoxModular_Comparison>();
        mWindow_Inventory = Object.FindObjectOfType<cWindow_Inventory>();
        mWindow_Equipment = Object.FindObjectOfType<cWindow_Equipment>();
        mWindow_Crafting = Object.FindObjectOfType<cWindow_Crafting>();
        mWindow_Journal = Object.FindObjectOfType<cWindow_Journal>();
        mWindow_Shop = Object.FindObjectOfType<cWindow_Shop>();

        List<cWindow> toTheRight = new List<cWindow>();
        if (mWindow_Inventory != null) toTheRight.Add(mWindow_Inventory);
        if (mWindow_Equipment != null) toTheRight.Add(mWindow_Equipment);
        mWindowArray_PossibleGUINavToRight = toTheRight.ToArray();
    }

    /// <summary>
    /// A window of this player closed. Closing crafting also closes the journal choosing a recipe
    /// for it; inventory and equipment open together, so closing one closes the other.
    /// </summary>
    public void closeNotify(cWindow windowIn)
    {
        if (windowIn == mWindow_Inventory && mWindow_Equipment != null) mWindow_Equipment.setActive(false, true);
        if (windowIn == mWindow_Equipment && mWindow_Inventory != null) mWindow_Inventory.setActive(false, true);
        if (windowIn == mWindow_Crafting && mWindow_Journal != null && mWindow_Journal.mIsActive &&
            mWindow_Journal.mContext == cWindow_Journal.CONTEXT_CRAFT_CHOOSINGRECIPE)
        {
            mWindow_Journal.setActive(false, true);
        }
    }

    public void request_Recipe_SetChosen(cRecipeData recipeIn)
    {
        if (mWindow_Crafting != null)
        {
            mWindow_Crafting.setChosenRecipe(recipeIn);
        }
        if (mWindow_Journal != null && mWindow_Journal.mIsActive)
        {
            mWindow_Journal.setActive(false, true);
        }
    }

    /// <summary>
    /// What the open shop sells for (its shop data), else null.
    /// </summary>
    public object getShopSourceCharacter()
    {
        if (mWindow_Shop != null && mWindow_Shop.mIsActive)
        {
            return mWindow_Shop.mCurrentlySyncedShopData;
        }
        return null;
    }

    public void toggle_Inventory()
    {
        if (mWindow_Inventory == null) return;
        bool open = !mWindow_Inventory.mIsActive;
        mWindow_Inventory.setActive(open);
        if (mWindow_Equipment != null && mWindow_Equipment.mIsActive != open)
        {
            mWindow_Equipment.setActive(open);
        }
    }

    /// <summary>
    /// Closes the journal when it shows that context, else shows it with that context.
    /// </summary>
    public void toggle_Journal(int contextIn)
    {
        if (mWindow_Journal == null) return;
        if (mWindow_Journal.mIsActive && mWindow_Journal.mContext == contextIn)
        {
            mWindow_Journal.setActive(false, true);
        }
        else
        {
            mWindow_Journal.setContextAndSetActive(contextIn);
        }
    }

    public void toggle_Crafting()
    {
        if (mWindow_Crafting == null) return;
        mWindow_Crafting.setActive(!mWindow_Crafting.mIsActive);
    }

    public void toggle_Options()
    {
        cWindow_Options w = cWindow_Options.mSpecificClassInstance;
        if (w == null) return;
        if (w.mIsActive)
        {
            w.setActive(false, true);
        }
        else
        {
            w.setActive_OverrideLinkedPlayer_ONLY_FOR_SHARED_WINDOWS(true, mPlayer);
        }
    }
}
