/*
 * Crafting window with a single result slot. Its choose button opens the journal in the
 * recipe-choosing context. cPlayerWindow.request_Recipe_SetChosen passes the pick back through
 * setChosenRecipe, which stores it and calls sync. sync fills the slot with the recipe's result
 * item and forces the main smart box to resync. Closing reports to cPlayerWindow.closeNotify,
 * which also closes a journal still choosing a recipe.
 */
using UnityEngine;

/// <summary>
/// Shows the chosen recipe's result; the recipe is chosen in the journal's recipe context.
/// </summary>
public class cWindow_Crafting : cWindow
{
    [System.NonSerialized] public cGUIButton_InvSlot mInvSlot_Result;
    [System.NonSerialized] public cRecipeData mRecipeResolvedCurrent;

    cGUIButton mButton_ChooseRecipe;
    cGUIButton mButton_Close;

    void Awake()
    {
        mOriginalLocalScale = this.transform.localScale;
        // Non-critical, so the base cancel handler closes it.
        mWindowType = WINDOWTYPE_NONCRITICAL;
    }

    void Start()
    {
        // Hides the window at startup; setActive later shows it and builds its buttons.
        this.gameObject.SetActive(false);
    }

    public override void fullyInit()
    {
        if (mHasFullyInit) { return; }
        mHasFullyInit = true;

        // Centred; windowPosition_Set also records this spot as the target the slide-in heads for.
        mPositionAnchorX = 0.5f; mPositionAnchorY = 0.5f; windowPosition_Set();

        backdrop_Create(transform.Find("backdrop"));
        mButton_ChooseRecipe = button_CreateFromUIImageTransform(transform.Find("buttonChooseRecipe"));
        mInvSlot_Result = cWindow_Inventory.invSlot_Create(this, transform.Find("resultSlot"));
        mButton_Close = button_CreateFromUIImageTransform(transform.Find("buttonClose"), null, -1, 4);

        buttons_RecalcAllPixelSizes();

        joypad_CreateExtension(0);
        // Joypad moves form a vertical column: choose-recipe, result slot, close.
        mButton_ChooseRecipe.joypad_CreateExtension(0.8f, 0.6f).setD(mInvSlot_Result, mButton_Close);
        mInvSlot_Result.joypad_CreateExtension(0.8f, 0.6f).setU(mButton_ChooseRecipe).setD(mButton_Close);
        mButton_Close.joypad_CreateExtension(0.8f, 0.6f).setU(mInvSlot_Result, mButton_ChooseRecipe);
    }

    public void setChosenRecipe(cRecipeData recipeIn)
    {
        mRecipeResolvedCurrent = recipeIn;
        sync();
    }

    public void sync()
    {
        fullyInit();
        cWindow_Inventory.invSlot_Sync(mInvSlot_Result, null, (mRecipeResolvedCurrent != null) ? mRecipeResolvedCurrent.mResult : null);

        // Every link is checked, since sync can run before a player or smart box exists.
        if (mLinkedPlayer != null && mLinkedPlayer.mPlayerWindow != null && mLinkedPlayer.mPlayerWindow.mWindow_SmartBoxMain != null)
        {
            mLinkedPlayer.mPlayerWindow.mWindow_SmartBoxMain.setSomethingChanged_ForceSyncSmartBoxes_();
        }
    }

    public override void onActivated()
    {
        sync();
        windowPosition_SetAutoMove_FromOffscreenToOnScreen();
    }

    public override void onDeactivated()
    {
        // Lets cPlayerWindow close a journal still choosing a recipe for this window.
        if ((mLinkedPlayer != null) && (mLinkedPlayer.mPlayerWindow != null)) { mLinkedPlayer.mPlayerWindow.closeNotify(this); }
    }

    public override cGUIButton joypad_GetDefaultButtonFromJoypadComeIntoScope(bool isFromADifferentWindow = false, bool forceFromJoypadReEnterGame = false)
    {
        // The joypad always enters this window on choose-recipe.
        return mButton_ChooseRecipe;
    }

    public override bool button_HandleClick(cGUIButton bIn, cClickInfo clickInfoIn)
    {
        if (bIn == mButton_ChooseRecipe)
        {
            if (mLinkedPlayer != null && mLinkedPlayer.mPlayerWindow != null && mLinkedPlayer.mPlayerWindow.mWindow_Journal != null)
            {
                // Opens the journal in recipe-choosing mode; the click counts as handled even when
                // no journal is found.
                mLinkedPlayer.mPlayerWindow.mWindow_Journal.setContextAndSetActive(cWindow_Journal.CONTEXT_CRAFT_CHOOSINGRECIPE);
            }
            return true;
        }
        if (bIn == mButton_Close)
        {
            setActive(false, true);
            sfx_PlayGenericBack();
            return true;
        }
        return false;
    }
}
