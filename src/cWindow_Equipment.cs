/*
 * Equipment window, with its pivot on the right screen edge. fullyInit builds a slot for each
 * child under "slots" through cWindow_Inventory helpers and chains them as a joypad column. Moving
 * left from each slot leads to the inventory's slots, and the inventory is initialised first so
 * those slots exist. sync refills every slot from the controlled entity's equipment array, then
 * forces the main smart box to resync.
 */
using UnityEngine;

/// <summary>
/// What the linked player wears: child "slots/slotK" shows equipment slot K.
/// </summary>
public class cWindow_Equipment : cWindow
{
    [System.NonSerialized] public cGUIButton_InvSlot[] mInvSlots;

    void Awake()
    {
        mOriginalLocalScale = this.transform.localScale;
        mWindowType = WINDOWTYPE_NONCRITICAL;
    }

    void Start()
    {
        this.gameObject.SetActive(false);
    }

    public override void fullyInit()
    {
        if (mHasFullyInit) { return; }
        mHasFullyInit = true;

        // An x anchor of 1 puts the pivot on the right edge.
        mPositionAnchorX = 1f; mPositionAnchorY = 0.5f; windowPosition_Set();

        backdrop_Create(transform.Find("backdrop"));
        mInvSlots = cWindow_Inventory.invSlots_Create(this, transform.Find("slots"));

        buttons_RecalcAllPixelSizes();

        joypad_CreateExtension(0);
        cWindow_Inventory.invSlots_SetupJoypadColumn(mInvSlots, null);

        //Left goes back to the inventory, whose slots go right to here.
        cWindow_Inventory inventory = mLinkedPlayer.mPlayerWindow.mWindow_Inventory;
        // mLinkedPlayer and its player window are dereferenced just above, so both must be set
        // before the first activation.
        if (inventory != null)
        {
            inventory.fullyInit();
            for (int i = 0; i < mInvSlots.Length; i++) { mInvSlots[i].mExtension_Joypad.setL(inventory.mInvSlots); }
        }
    }

    public void sync()
    {
        // Skips work while closed; onActivated calls this once the window is open.
        if (!mIsActive) { return; }
        if (mLinkedPlayer == null) { return; }
        fullyInit();

        cEntity e = mLinkedPlayer.mCurrentlyControllingEntity;
        cItem[] equipment = (e != null && e.mPlayerData != null) ? e.mPlayerData.mEquipment : null;
        for (int i = 0; i < mInvSlots.Length; i++)
        {
            // Slots past the end of the equipment array, or with no entity, sync to null.
            cWindow_Inventory.invSlot_Sync(mInvSlots[i], (equipment != null && i < equipment.Length) ? equipment[i] : null, null);
        }

        if (mLinkedPlayer.mPlayerWindow != null && mLinkedPlayer.mPlayerWindow.mWindow_SmartBoxMain != null)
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
        if ((mLinkedPlayer != null) && (mLinkedPlayer.mPlayerWindow != null)) { mLinkedPlayer.mPlayerWindow.closeNotify(this); }
    }

    public override cGUIButton joypad_GetDefaultButtonFromJoypadComeIntoScope(bool isFromADifferentWindow = false, bool forceFromJoypadReEnterGame = false)
    {
        // Joypad entry lands on the first slot, or nowhere before slots exist.
        return (mInvSlots != null && mInvSlots.Length > 0) ? mInvSlots[0] : null;
    }
}
