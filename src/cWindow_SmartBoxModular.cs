/*
 * Builds tooltip contents for items, journal entries, abilities, attributes, points of interest
 * and fishing areas, always in the same call order: module_Begin, module_Title, module_Text,
 * module_ButtonUse, then the subclass's module_Complete. The running height starts at one padding.
 * Each module places its element at the negative of that height and then adds its own height, so
 * later modules sit below earlier ones. setFromItem keeps what it last showed and returns early on
 * an identical hover. It also picks the item the player wears in the matching slot, for
 * comparison. The other setters clear that item state first.
 */
using UnityEngine;
using TMPro;

/// <summary>
/// Base of both tooltip boxes. Each filler stacks a title module and a text module down
/// mModularResize_CurrentY, then module_Complete sizes the backdrop to what was stacked.
/// </summary>
public abstract class cWindow_SmartBoxModular : cWindow
{
    /// <summary>
    /// A title always adds 40 plus padding, and each text line adds 24.
    /// </summary>
    public const float MODULE_TITLE_H = 40f;
    public const float MODULE_TEXT_LINE_H = 24f;
    /// <summary>
    /// Indexed by the item data's mEquipSlot; slot numbers 4 and up get no slot line in the text.
    /// </summary>
    static readonly string[] EQUIPSLOT_NAMES = { "Weapon", "Armour", "Helmet", "Ring" };

    [System.NonSerialized] public bool mIsMainSmartBox;
    /// <summary>
    /// When true, the next setFromItem rebuilds even if the hover matches what was last shown.
    /// setFromItem sets it back to false when it rebuilds.
    /// </summary>
    [System.NonSerialized] public bool mPreviouslySynced_IGNORE_SOMETHINGHASCHANGED;
    [System.NonSerialized] public cGUIButton mButtonUse;
    [System.NonSerialized] public cItem mCurrentlyLinked_Item;
    [System.NonSerialized] public cItemData mCurrentlyLinked_ItemData;
    /// <summary>
    /// Set only by setFromItem, for the main box hovering equipment from the inventory; null in
    /// every other case.
    /// </summary>
    [System.NonSerialized] public cItem mResolvedComparisonItem;

    [System.NonSerialized] public float mModularResize_CurrentY;
    /// <summary>
    /// Public and serialized, so it may be set in the scene. It is added once at the top and after
    /// every module that takes height.
    /// </summary>
    public float mModularResize_PaddingBetweenModules = 8f;
    [System.NonSerialized] public float mModularResize_BackdropOriginalRectTransform_SizeY_Scaled;
    [System.NonSerialized] public float mModularResize_BackdropOriginalScaleY;
    [System.NonSerialized] public Transform mModularResize_FrameBottom;

    TextMeshProUGUI mText_Title;
    TextMeshProUGUI mText_Text;

    //What the last setFromItem showed, so an unchanged hover is not rebuilt every frame.
    cWindow mPreviouslySynced_Window;
    string mPreviouslySynced_Message;
    int mPreviouslySynced_SlotIndex = -1;

    public void Awake()
    {
        mOriginalLocalScale = this.transform.localScale;
        mWindowType = WINDOWTYPE_NORMAL;
        // The window's transform must be a RectTransform, or this cast throws.
        mRectTransform = (RectTransform)this.transform;

        // A missing child leaves its text field null, and the modules then skip that element but
        // still add its height.
        Transform t = transform.Find("title");
        if (t) { mText_Title = t.GetComponent<TextMeshProUGUI>(); }
        t = transform.Find("text");
        if (t) { mText_Text = t.GetComponent<TextMeshProUGUI>(); }
    }

    void Start()
    {
        this.gameObject.SetActive(false);
    }

    public override void fullyInit()
    {
        if (mHasFullyInit) { return; }
        mHasFullyInit = true;

        //Anchored at the top, so the modules stack downwards from y = 0.
        mPositionAnchorX = 0.5f; mPositionAnchorY = 1f;

        Transform backdropT = transform.Find("backdrop");
        backdrop_Create(backdropT);
        mModularResize_BackdropOriginalScaleY = backdropT.localScale.y;
        // Read once, before any module has run, so it holds the backdrop's unresized height: a
        // height of 200 at y scale 0.5 stores 100.
        mModularResize_BackdropOriginalRectTransform_SizeY_Scaled = ((RectTransform)backdropT).sizeDelta.y * backdropT.localScale.y;
        mModularResize_FrameBottom = transform.Find("frameBottom");

        mButtonUse = button_CreateFromUIImageTransform(transform.Find("buttonUse"));
        // Stays hidden until module_ButtonUse shows it.
        mButtonUse.setActive(false);

        buttons_RecalcAllPixelSizes();
    }

    public abstract void module_Complete();

    void module_Begin()
    {
        fullyInit();
        // Starting at one padding leaves a gap above the title.
        mModularResize_CurrentY = mModularResize_PaddingBetweenModules;
    }

    void module_Title(string titleIn)
    {
        if (mText_Title)
        {
            mText_Title.text = titleIn;
            mText_Title.transform.localPosition = new Vector2(mText_Title.transform.localPosition.x, -mModularResize_CurrentY);
        }
        // With padding 8 the title sits at y = -8, and the next module starts at 8 + 40 + 8 = 56.
        mModularResize_CurrentY += MODULE_TITLE_H + mModularResize_PaddingBetweenModules;
    }

    void module_Text(string textIn)
    {
        // Null text is treated as empty.
        if (textIn == null) { textIn = ""; }
        if (mText_Text)
        {
            mText_Text.text = textIn;
            mText_Text.transform.localPosition = new Vector2(mText_Text.transform.localPosition.x, -mModularResize_CurrentY);
        }
        // Empty text is still written, which clears the old text, but it takes no height, so the
        // button moves up into its place.
        if (textIn.Length == 0) { return; }
        // Lines are counted by '\n' only: "A\nB\nC" adds 3 * 24 + 8 = 80.
        mModularResize_CurrentY += (textIn.Split('\n').Length * MODULE_TEXT_LINE_H) + mModularResize_PaddingBetweenModules;
    }

    void module_ButtonUse(bool showIn, string labelIn)
    {
        // A hidden button adds no height.
        mButtonUse.setActive(showIn);
        if (!showIn) { return; }
        mButtonUse.setText(labelIn);
        mButtonUse.mRectTransform.localPosition = new Vector2(mButtonUse.mRectTransform.localPosition.x, -mModularResize_CurrentY);
        // Adds the button's height at its y scale, plus padding.
        mModularResize_CurrentY += (mButtonUse.mRectTransform.sizeDelta.y * mButtonUse.mRectTransform.localScale.y) + mModularResize_PaddingBetweenModules;
        mButtonUse.recalcPixelSize();
    }

    /// <summary>
    /// Not an item: clears the item links so the use button and the comparison box cannot act on a
    /// stale item.
    /// </summary>
    void unlinkItem()
    {
        mCurrentlyLinked_Item = null;
        mCurrentlyLinked_ItemData = null;
        mResolvedComparisonItem = null;
        // Clearing the last-shown record as well means the next setFromItem always rebuilds, even
        // for the same item.
        mPreviouslySynced_Window = null;
        mPreviouslySynced_Message = null;
        mPreviouslySynced_SlotIndex = -1;
        mPreviouslySynced_IGNORE_SOMETHINGHASCHANGED = false;
    }

    public void setFromItem(cWindow windowIn, cItem itemIn, cItemData itemDataIn, bool isFromInventory, bool isFromEquipment, bool isFromShop, bool isFromRewardsOrMessage, string messageIn, bool isLocked, bool forceHideUseButton, int slotIndex = -1)
    {
        // Passed data wins over the item's own data. With neither, the box hides and forgets what
        // it showed.
        cItemData data = (itemDataIn != null) ? itemDataIn : ((itemIn != null) ? itemIn.mItemData : null);
        if (data == null)
        {
            unlinkItem();
            if (mIsActive) { setActive(false, true); }
            return;
        }

        // Skips the rebuild only while the box is shown and unflagged, and the item, passed data,
        // window, message and slot index are all the same. Items are compared by reference, so a
        // count change on the same item object does not by itself cause a rebuild.
        if (mIsActive && !mPreviouslySynced_IGNORE_SOMETHINGHASCHANGED &&
            System.Object.ReferenceEquals(itemIn, mCurrentlyLinked_Item) && System.Object.ReferenceEquals(itemDataIn, mCurrentlyLinked_ItemData) &&
            System.Object.ReferenceEquals(windowIn, mPreviouslySynced_Window) && messageIn == mPreviouslySynced_Message && slotIndex == mPreviouslySynced_SlotIndex)
        {
            return;
        }
        mPreviouslySynced_IGNORE_SOMETHINGHASCHANGED = false;
        mCurrentlyLinked_Item = itemIn;
        // Stores the passed data, not the resolved data, so the next comparison matches what the
        // caller passes.
        mCurrentlyLinked_ItemData = itemDataIn;
        mPreviouslySynced_Window = windowIn;
        mPreviouslySynced_Message = messageIn;
        mPreviouslySynced_SlotIndex = slotIndex;

        //What the linked player wears in the slot this item would go to.
        mResolvedComparisonItem = null;
        cPlayerData playerData = (mLinkedPlayer != null && mLinkedPlayer.mCurrentlyControllingEntity != null) ? mLinkedPlayer.mCurrentlyControllingEntity.mPlayerData : null;
        // Only the main box hovering equipment from the inventory, with an equip slot inside the
        // player's equipment array, gets a comparison item. An empty equipment slot gives null.
        if (mIsMainSmartBox && isFromInventory && data.isEquipment() && playerData != null && playerData.mEquipment != null &&
            data.mEquipSlot >= 0 && data.mEquipSlot < playerData.mEquipment.Length)
        {
            mResolvedComparisonItem = playerData.mEquipment[data.mEquipSlot];
        }

        module_Begin();
        module_Title(data.getName_NoQuotes_NoColor());

        // A count-1 item in equip slot 0, worth 50, with no message, gives "Weapon\nValue: 50",
        // which is 2 lines, or 2 * 24 + 8 = 56.
        string text = "";
        if (isFromEquipment) { text += "Equipped\n"; }
        if (itemIn != null && itemIn.mCount > 1) { text += "Amount: " + itemIn.mCount + "\n"; }
        if (data.isEquipment() && data.mEquipSlot < EQUIPSLOT_NAMES.Length) { text += EQUIPSLOT_NAMES[data.mEquipSlot] + "\n"; }
        text += "Value: " + data.mValue + "\n";
        if (!string.IsNullOrEmpty(messageIn))
        {
            // A locked hover shows its message in red.
            text += isLocked ? cTextCol.red(messageIn) : messageIn;
        }
        // The trailing newline is trimmed so module_Text does not count an empty last line.
        module_Text(text.TrimEnd('\n'));

        //Anything in the bag can be used: equipment is put on, the rest is used up.
        module_ButtonUse(mIsMainSmartBox && isFromInventory && !isLocked && !forceHideUseButton, data.isEquipment() ? "Equip" : "Use");
        // Called last, after every module has added its height.
        module_Complete();
    }

    /// <summary>
    /// Title and record from subA, progress from subB (the same sub when hovering a journal slot).
    /// </summary>
    public void setFromJournal(cWindow_Journal_Sub subA, cWindow_Journal_Sub subB)
    {
        unlinkItem();

        // A hidden entry, or one with none of the linked data set, keeps the title "???" and has
        // no record text.
        string title = "???";
        string text = "";
        if (!subA.mIsEntryHidden)
        {
            if (subA.mLinkedEntityData != null) { title = subA.mLinkedEntityData.mName; }
            else if (subA.mLinkedRecipeData != null)
            {
                title = subA.mLinkedRecipeData.getName_ForJournal();
                // Only recipes add a record line.
                if (subA.mLinkedRecipeData.mResult != null) { text = "Makes: " + subA.mLinkedRecipeData.mResult.getName_NoQuotes_NoColor() + "\n"; }
            }
            else if (subA.mLinkedFishingData != null) { title = subA.mLinkedFishingData.getName_NoQuotes_NoColor(); }
            else if (subA.mLinkedItemCollectingData != null) { title = subA.mLinkedItemCollectingData.getName_NoQuotes_NoColor(); }
            else if (subA.mLinkedAchievementData != null) { title = subA.mLinkedAchievementData.mName; }
        }
        // Progress comes from subB, so a hidden subB shows 0%. Values of 1 or more show 100, and
        // 0.456 shows 45 because the cast truncates.
        float progress = subB.mIsEntryHidden ? 0f : subB.mLastSyncedProgress;
        text += "Progress: " + ((progress < 1f) ? (int)(progress * 100f) : 100) + "%";

        module_Begin();
        module_Title(title);
        module_Text(text);
        module_ButtonUse(false, null);
        module_Complete();
    }

    public void setFromAbility(cWindow_Ability_Sub_Item subIn)
    {
        // Abilities, attributes, points of interest and fishing areas all go through setAsText, so
        // they get no use button and no comparison item.
        setAsText(subIn.mName, subIn.mDescription);
    }

    public void setFromAttribute(cWindow_Attributes_Sub subIn)
    {
        setAsText(subIn.mName, subIn.mDescription);
    }

    public void setFromPOI(cPOIData poiIn)
    {
        // Empty text adds no height, so the box holds only the title.
        setAsText(poiIn.mName, "");
    }

    public void setFromFishingArea(cFishingArea areaIn)
    {
        setAsText(areaIn.mName, "Fishing area");
    }

    public void setAsText(string titleIn, string textIn)
    {
        unlinkItem();

        module_Begin();
        module_Title(titleIn);
        module_Text(textIn);
        module_ButtonUse(false, null);
        module_Complete();
    }
}
