/*
 * Shows the linked player's inventory as a column of slot buttons. fullyInit builds one slot per
 * child of the "slots" transform. It then chains the slots up and down for the joypad and points
 * each one right to the equipment window, when there is one. sync reads the inventory list of the
 * entity the player controls and writes item i into slot i, clearing any slot past the end of the
 * list. It then flags the main smart box. syncAll runs sync on every player's inventory and
 * equipment windows, and sync does nothing while its window is inactive.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The linked player's bag: one slot per child of "slots", filled in order from the inventory list.
/// </summary>
public class cWindow_Inventory : cWindow
{
    [System.NonSerialized] public cGUIButton_InvSlot[] mInvSlots;

    void Awake()
    {
        mOriginalLocalScale = this.transform.localScale;
        mWindowType = WINDOWTYPE_NONCRITICAL;
        mSmartBox_ShouldBeToTheLeft = false;
    }

    void Start()
    {
        this.gameObject.SetActive(false);
    }

    public override void fullyInit()
    {
        // Runs once only. sync calls fullyInit on every refresh, so every later call returns here.
        if (mHasFullyInit) { return; }
        mHasFullyInit = true;

        mPositionAnchorX = 0.75f; mPositionAnchorY = 0.5f; windowPosition_Set();

        backdrop_Create(transform.Find("backdrop"));
        mInvSlots = invSlots_Create(this, transform.Find("slots"));

        // Runs after invSlots_Create has added every slot to mContainer_Buttons.
        buttons_RecalcAllPixelSizes();

        joypad_CreateExtension(0);
        // Dereferences mLinkedPlayer and its mPlayerWindow, so both must be set before the first
        // fullyInit. With no equipment window the slots get no right neighbour.
        cWindow equipment = mLinkedPlayer.mPlayerWindow.mWindow_Equipment;
        invSlots_SetupJoypadColumn(mInvSlots, (equipment != null) ? new cWindow[] { equipment } : null);
    }

    /// <summary>
    /// A slot button kept in the window's buttons, so it gets hovers and clicks.
    /// </summary>
    public static cGUIButton_InvSlot invSlot_Create(cWindow windowIn, Transform tIn)
    {
        cGUIButton_InvSlot slot = new cGUIButton_InvSlot(windowIn, tIn);
        windowIn.mContainer_Buttons.add(slot);
        return slot;
    }

    /// <summary>
    /// One slot per child of slotsIn, in child order.
    /// </summary>
    public static cGUIButton_InvSlot[] invSlots_Create(cWindow windowIn, Transform slotsIn)
    {
        // A "slots" transform with no children gives an empty array. sync then loops zero times
        // and the joypad default button is null.
        cGUIButton_InvSlot[] slots = new cGUIButton_InvSlot[slotsIn.childCount];
        for (int i = 0; i < slots.Length; i++)
        {
            slots[i] = invSlot_Create(windowIn, slotsIn.GetChild(i));
        }
        return slots;
    }

    /// <summary>
    /// Links the slots as a vertical column: each slot's up is the previous slot and its down is
    /// the next. The first slot has no up and the last has no down; with three slots, slot 1 goes
    /// up to 0 and down to 2. Every slot shares the same right-hand target array.
    /// </summary>
    public static void invSlots_SetupJoypadColumn(cGUIButton_InvSlot[] slotsIn, cWindow[] toTheRightIn)
    {
        for (int i = 0; i < slotsIn.Length; i++)
        {
            cGUIButton_JoypadExtension ext = slotsIn[i].joypad_CreateExtension(0.8f, 0.6f);
            if (i > 0) { ext.setU(slotsIn[i - 1]); }
            if (i + 1 < slotsIn.Length) { ext.setD(slotsIn[i + 1]); }
            if (toTheRightIn != null) { ext.setR(toTheRightIn); }
        }
    }

    /// <summary>
    /// Links the slot to the item (or to data only) and shows its sprite and count; no data clears it.
    /// </summary>
    public static void invSlot_Sync(cGUIButton_InvSlot slotIn, cItem itemIn, cItemData itemDataIn)
    {
        // Passed data wins over the item's own data. This lets a slot show an item type with no
        // item behind it.
        if (itemDataIn == null && itemIn != null) { itemDataIn = itemIn.mItemData; }
        slotIn.mLinkedItem = itemIn;
        slotIn.mLinkedItemData = itemDataIn;

        Transform t = slotIn.mGameObject.transform.Find("sprite");
        // A slot with no "sprite" child, or no Image on it, keeps its look but still gets its
        // links and its text.
        Image img = t ? t.GetComponent<Image>() : null;
        if (img)
        {
            img.sprite = (itemDataIn != null) ? itemDataIn.mSprite : null;
            // With no sprite the image is hidden, so an empty slot shows no blank image.
            img.enabled = (img.sprite != null);
        }
        // A count of 1 or less shows no number; a stack of 5 shows "5".
        slotIn.setText((itemIn != null && itemIn.mCount > 1) ? itemIn.mCount.ToString() : "");
    }

    /// <summary>
    /// Redraws every open inventory and equipment window, after an item was used.
    /// </summary>
    public static void syncAll()
    {
        if (cPlayer.mStaticContainer == null) { return; }
        foreach (cPlayer p in cPlayer.mStaticContainer)
        {
            cPlayerWindow pw = p.mPlayerWindow;
            if (pw == null) { continue; }
            if (pw.mWindow_Inventory != null) { pw.mWindow_Inventory.sync(); }
            if (pw.mWindow_Equipment != null) { pw.mWindow_Equipment.sync(); }
        }
    }

    public void sync()
    {
        // An inactive window is skipped. onActivated calls sync, so the window catches up when it
        // is shown.
        if (!mIsActive) { return; }
        if (mLinkedPlayer == null) { return; }
        fullyInit();

        cEntity e = mLinkedPlayer.mCurrentlyControllingEntity;
        // No controlled entity, or no player data, is treated as an empty inventory, so every slot
        // is cleared.
        System.Collections.Generic.List<cItem> inventory = (e != null && e.mPlayerData != null) ? e.mPlayerData.mInventory : null;
        for (int i = 0; i < mInvSlots.Length; i++)
        {
            // With 10 slots and 3 items, slots 3 to 9 are cleared. Items past the last slot are
            // not shown.
            invSlot_Sync(mInvSlots[i], (inventory != null && i < inventory.Count) ? inventory[i] : null, null);
        }

        if (mLinkedPlayer.mPlayerWindow != null && mLinkedPlayer.mPlayerWindow.mWindow_SmartBoxMain != null)
        {
            mLinkedPlayer.mPlayerWindow.mWindow_SmartBoxMain.setSomethingChanged_ForceSyncSmartBoxes_();
        }
    }

    public override void onActivated()
    {
        // Fills the slots before sliding the window on-screen, so it never appears with old
        // contents.
        sync();
        windowPosition_SetAutoMove_FromOffscreenToOnScreen();
    }

    public override void onDeactivated()
    {
        // Skipped when no player or player window is linked.
        if ((mLinkedPlayer != null) && (mLinkedPlayer.mPlayerWindow != null)) { mLinkedPlayer.mPlayerWindow.closeNotify(this); }
    }

    public override cGUIButton joypad_GetDefaultButtonFromJoypadComeIntoScope(bool isFromADifferentWindow = false, bool forceFromJoypadReEnterGame = false)
    {
        // Joypad focus starts on the first slot. Returns null when there are no slots or fullyInit
        // has not run.
        return (mInvSlots != null && mInvSlots.Length > 0) ? mInvSlots[0] : null;
    }
}
