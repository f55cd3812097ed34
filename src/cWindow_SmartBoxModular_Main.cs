/*
 * The main smart box, a hover panel that describes whatever GUI element the player points at. Each
 * frame updateManual2 repositions the box and closes it under several conditions. It then takes
 * the hover target from the joypad's GUI navigation or from a mouse hit test, or on mobile touch
 * keeps the target set by updateHovering_SetFromTouch. updateHovering_ picks content by the
 * hovered window's type through the setFrom* calls and moves the box to the hovered slot, or hides
 * it when nothing applies. mCurrentHoverOnWindow and mCurrentHoverOnButton are the shared state
 * between these steps, and the comparison window also reads the window. module_Complete sizes the
 * backdrop, shows or hides the linked comparison window for a resolved comparison item, then
 * positions both boxes.
 */
using UnityEngine;

public class cWindow_SmartBoxModular_Main : cWindow_SmartBoxModular
{
    [Header("cWindow_SmartBoxModular_Main")]
    public cWindow_SmartBoxModular_Comparison mLinkedComparisonWindow;

    [System.NonSerialized]
    public cWindow mCurrentHoverOnWindow;
    [System.NonSerialized]
    public cGUIButton mCurrentHoverOnButton;

    public void Awake()
    {
        mIsMainSmartBox = true; //If we do this after base.Awake(), the setActive calls will cause to get going first.

        base.Awake();
    }

    public void setSomethingChanged_ForceSyncSmartBoxes_()
    {
        // Sets the flag on both boxes so they resync together.
        mPreviouslySynced_IGNORE_SOMETHINGHASCHANGED = true;
        mLinkedComparisonWindow.mPreviouslySynced_IGNORE_SOMETHINGHASCHANGED = true;
    }

    public void updateHovering_SetFromTouch(cGUIButton buttonIn, cTouch touchIn)
    {
        // The hovered window is always the parent of the touched button, or null when no button is
        // touched.
        mCurrentHoverOnWindow = buttonIn != null ? buttonIn.mParentWindow : null;
        mCurrentHoverOnButton = buttonIn;

        // On mobile, touches on the full map in its fast-travel context produce no hover, so no
        // smart box appears there.
        if (cUtil.isMobile() && mCurrentHoverOnWindow is cWindow_Fullmap && (mCurrentHoverOnWindow as cWindow_Fullmap).isContext_FastTravel())
        {
            mCurrentHoverOnWindow = null;
            mCurrentHoverOnButton = null;
        }
    }

    public override void onActivated()
    {
        if (mCanvasGroupFader != null)
        {
            mCanvasGroupFader.requestFade(0f, 0.1f);
        }
    }

    public override void onDeactivated()
    {
        // Hiding the main box also hides its comparison box.
        if (mLinkedComparisonWindow != null)
        {
            mLinkedComparisonWindow.setActive(false, true);
        }
    }

    public void ensureInCorrectPosition()
    {
        if (!mIsActive)
        {
            return;
        }

        //Kind of a bug fix for a bug that was never fixed (don't know when it happened or where); if we don't destroy a smartbox window after destroying a player, now we will.
        if (mLinkedPlayer == null)
        {
            setActive(false, true);
            return;
        }

        // The default vertical offset is the box's own height plus 2.5 percent.
        float smartBoxMainYOffset = getH() * 1.025f;
        float levelUpWindowYVal = 0;
        bool didDisplayBothSmartBoxesInTwoColumns = false;
        if (mLinkedComparisonWindow != null && mLinkedComparisonWindow.mIsActive)
        {
            // Stacks the two boxes when the safe-area height fits both heights plus 2.5 percent.
            // With heights 200 and 150 it needs 358.75 units converted to screen units.
            if (cUtil.screen_GetH_SafeArea() >= cUtil.windowOrButtonPositionToScreen((getH() + mLinkedComparisonWindow.getH()) * 1.025f))
            {
                // Reserves the comparison box's height so the main box leaves room for it to be
                // stacked above.
                levelUpWindowYVal = mLinkedComparisonWindow.getH() * 1.025f;
                didDisplayBothSmartBoxesInTwoColumns = true;
            }
            if(!didDisplayBothSmartBoxesInTwoColumns)
            {
                // Side by side, the offset must clear the taller of the two boxes.
                smartBoxMainYOffset = Mathf.Max(smartBoxMainYOffset, mLinkedComparisonWindow.getH() * 1.025f);
            }
        }

        // Moves the box to the bottom of the screen in three cases. The first is when joypad
        // navigation is on the drop window. The second is on console with joypad input while
        // dragging from the inventory. The third is on console with joypad input while holding
        // hotbar L1 or R1. The player and backdrop null checks at the start guard only the first
        // case.
        if (mLinkedPlayer != null && mButton_Backdrop != null && (mLinkedPlayer.mPlayerWindow.mWindow_Drop != null && 
        mLinkedPlayer.mInputManager_Mem.mJoypadWrapper.mGUINav_CurrentWindow == mLinkedPlayer.mPlayerWindow.mWindow_Drop) ||
        (cUtil.isConsole() && mLinkedPlayer != null && mLinkedPlayer.mInputManager_Mem.mMostRecentlyUsedInputMethod == cInputManager.INPUTMETHOD_JOYPAD &&
        mLinkedPlayer.mDragAndDropManager != null && 
        mLinkedPlayer.mDragAndDropManager.isDraggingFromInventory()) ||
        (cUtil.isConsole() && mLinkedPlayer != null && mLinkedPlayer.mInputManager_Mem.mMostRecentlyUsedInputMethod == cInputManager.INPUTMETHOD_JOYPAD &&
        mLinkedPlayer.mDragAndDropManager != null && mLinkedPlayer.mPlayerWindow.mWindow_Hotbar != null &&
        mLinkedPlayer.mInputManager_Mem.mJoypadWrapper.isHoldingHotbarL1ORR1()))
        {
            //Because it is anchored at the top, we have to compensate to look like it is actually at the bottom.
            Vector2 temp = mTargetPosition;
            // Screen height minus the box height in screen units puts the top-anchored box flush
            // with the bottom edge.
            temp.y = Screen.height - cUtil.windowOrButtonPositionToScreen(getH());
            windowPosition_MoveTo_EnsureBetween_LeftAndRight(temp, mCurrentHoverOnWindow, true, levelUpWindowYVal, smartBoxMainYOffset);
        }
        else
        {
            windowPosition_MoveTo_EnsureBetween_LeftAndRight(mTargetPosition, mCurrentHoverOnWindow, true, levelUpWindowYVal, smartBoxMainYOffset);
        }
        if (mLinkedComparisonWindow != null)
        {
            // Runs after the main box has moved, so the comparison box follows the main box's
            // final position.
            mLinkedComparisonWindow.ensureInCorrectPosition(this, didDisplayBothSmartBoxesInTwoColumns);
        }
    }

    public override bool button_HandleClick(cGUIButton bIn, cClickInfo clickInfoIn)
    {
        // Shoulder presses return false so they are not consumed here.
        if (clickInfoIn.mJoypad_L1 || clickInfoIn.mJoypad_R1)
        {
            return false;
        }

        // A live item takes priority over bare item data. The click still returns true when
        // neither is linked.
        if (System.Object.ReferenceEquals(bIn, mButtonUse))
        {
            if (mCurrentlyLinked_Item != null)
            {
                cGameChanger.item_RequestUseItem(mCurrentlyLinked_Item, this.mLinkedPlayer.mCurrentlyControllingEntity);
            }
            else if (mCurrentlyLinked_ItemData != null)
            {
                cGameChanger.item_RequestUseItem(mCurrentlyLinked_ItemData, this.mLinkedPlayer.mCurrentlyControllingEntity);
            }
            return true;
        }
        return false;
    }

    public override void module_Complete()
    {
        // Two paddings close off the content. The backdrop's y scale becomes content height over
        // original scaled height times original scale: 300, 150 and 1 give 2.
        mModularResize_CurrentY += mModularResize_PaddingBetweenModules * 2;
        float newButtonYScaler = mModularResize_CurrentY / mModularResize_BackdropOriginalRectTransform_SizeY_Scaled * mModularResize_BackdropOriginalScaleY;
        mButton_Backdrop.mRectTransform.localScale = new Vector2(mButton_Backdrop.mRectTransform.localScale.x, newButtonYScaler);
        mModularResize_FrameBottom.localPosition = new Vector2(mModularResize_FrameBottom.localPosition.x, -mModularResize_CurrentY);
        mButton_Backdrop.recalcPixelSize();


        //-Look for a comparison item if we want to equip this item.
        if (mResolvedComparisonItem != null && !System.Object.ReferenceEquals(mResolvedComparisonItem, mCurrentlyLinked_Item))
        {
            // The player is copied before setFromItem so the comparison box fills its content for
            // the same player.
            if (mLinkedComparisonWindow != null)
            {
                mLinkedComparisonWindow.mLinkedPlayer = mLinkedPlayer;
                mLinkedComparisonWindow.setFromItem(null, mResolvedComparisonItem, null, false, true, false, false, null, false, false);
                mLinkedComparisonWindow.setActive(true, false);
            }
        }
        else
        {
            if (mLinkedComparisonWindow != null)
            {
                // Also hides the comparison box when the resolved comparison item is the same item
                // shown here.
                mLinkedComparisonWindow.setActive(false, true);
            }
        }

        // Activation must come first, because ensureInCorrectPosition returns immediately for an
        // inactive box.
        setActive(true, true);
        ensureInCorrectPosition();
    }

    public override void updateManual2()
    {
        // Positions the box before any hiding below, so a box that stays visible follows the
        // layout every frame.
        ensureInCorrectPosition();

        // A message window that is open for a different player hides this player's smart box.
        if (cWindow_Message.mSpecificClassInstance != null && cWindow_Message.mSpecificClassInstance.mIsActive &&
            cWindow_Message.mSpecificClassInstance.mLinkedPlayer != this.mLinkedPlayer)
        {
            setActive(false, true);
            return;
        }

        // In touch mode the box closes when no GUI windows are open, or when the hovered window is
        // no longer the top non-smart-box window.
        if (cGameSettings.INPUT_TOUCH_USETOUCHINSTEADOFMOUSE && mIsActive)
        {
            if (!cGUIManager.mWindowContainer_AreAnyNonCriticalWindowsOpen &&
                !cGUIManager.mWindowContainer_AreAnyCriticalWindowsOpen)
            {
                //Let this be null so the window hides.
                mCurrentHoverOnWindow = null;
                mCurrentHoverOnButton = null;

                setActive(false, true);
                return;
            }
            else
            {
                if (mCurrentHoverOnWindow == null || !cGUIManager.window_IsAtTop_NotSmartbox(mCurrentHoverOnWindow))
                {
                    mCurrentHoverOnWindow = null;
                    mCurrentHoverOnButton = null;
                    setActive(false, true);
                    return;
                }
            }
        }
        if (mLinkedPlayer != null)
        {
            // On mobile with touch input the hover target set from touch is kept rather than
            // recomputed. The box hides once that button or its window goes inactive.
            if (cUtil.isMobile() && mLinkedPlayer.mInputManager_Mem.mMostRecentlyUsedInputMethod == cInputManager.INPUTMETHOD_TOUCH)
            {
                updateHovering_();
                if (mCurrentHoverOnButton == null || !mCurrentHoverOnButton.isActive() ||
                    mCurrentHoverOnButton.mParentWindow == null || !mCurrentHoverOnButton.mParentWindow.mIsActive)
                {
                    mCurrentHoverOnWindow = null;
                    mCurrentHoverOnButton = null;
                    setActive(false, true);
                }
                return;
            }

            // Hover is cleared and rebuilt each frame. If neither joypad nor keyboard and mouse is
            // the input, it stays null and updateHovering_ hides the box.
            mCurrentHoverOnWindow = null;
            mCurrentHoverOnButton = null;
            if (mLinkedPlayer.mInputManager_Mem.mMostRecentlyUsedInputMethod == cInputManager.INPUTMETHOD_JOYPAD)
            {
                // Holding a hotbar bind button (L2 or R2) hides the box.
                if (mLinkedPlayer.mInputManager_Mem.mJoypadWrapper.mHotbar_IsHoldingBindButton_L2 ||
                mLinkedPlayer.mInputManager_Mem.mJoypadWrapper.mHotbar_IsHoldingBindButton_R2)
                {
                    setActive(false, true);
                    return;
                }
                // For a joypad, the hovered element is simply the current GUI navigation window
                // and button.
                mCurrentHoverOnWindow = mLinkedPlayer.mInputManager_Mem.mJoypadWrapper.mGUINav_CurrentWindow;
                mCurrentHoverOnButton = mLinkedPlayer.mInputManager_Mem.mJoypadWrapper.mGUINav_CurrentButton;
            }
            else if (mLinkedPlayer.mInputManager_Mem.mHasKeyboardAndMouse)
            {
                // Hit-tests the mouse position and writes the hovered window and button back
                // through the ref arguments.
                mLinkedPlayer.mInputManager_Mem.hovering_GUI_GetIsOverWindow(
                null,
                mLinkedPlayer.mInputManager_Mem.mMousePos_UnityScreenPixels, ref mCurrentHoverOnWindow, ref mCurrentHoverOnButton,
                cGUIManager.smartBox_GetWindows(),
                1.09f);
            }

            updateHovering_();
        }
    }

    public void updateHovering_()
    {
        // Each branch that recognises the hovered element fills the box, sets its target and
        // returns. Any case that does not return falls through to the hide at the end.
        if (mCurrentHoverOnWindow != null)
        {
            if (mCurrentHoverOnWindow is cWindow_Inventory)
            {
                if (mCurrentHoverOnButton != null && mCurrentHoverOnButton is cGUIButton_InvSlot)
                {
                    cGUIButton_InvSlot temp = (cGUIButton_InvSlot)mCurrentHoverOnButton;
                    setTargetPosition(temp.mGameObject.transform.position);

                    //Shop is open and player clicked another slot (there is a reference to attempt the sell), then the slot is not null, and then the item data within that slot is not null as well.
                    if (mCurrentHoverOnWindow.mLinkedPlayer != null && mCurrentHoverOnWindow.mLinkedPlayer.mPlayerWindow != null &&
                        temp.mLinkedItem != null && temp.mLinkedItem.mItemData != null &&
                        ((mCurrentHoverOnWindow.mLinkedPlayer.mPlayerWindow.mWindow_Shop != null && mCurrentHoverOnWindow.mLinkedPlayer.mPlayerWindow.mWindow_Shop.mIsActive) ||
                        (mCurrentHoverOnWindow.mLinkedPlayer.mPlayerWindow.mWindow_ShopConfirm != null && mCurrentHoverOnWindow.mLinkedPlayer.mPlayerWindow.mWindow_ShopConfirm.mIsActive)))
                    {
                        // The sell price is for a quantity of 1. Player data is passed as null
                        // when the player controls no entity.
                        int sellPrice = (int)cGameChanger.shop_GetSellPrice(mLinkedPlayer.mCurrentlyControllingEntity != null ? mLinkedPlayer.mCurrentlyControllingEntity.mPlayerData : null, temp.mLinkedItem.mItemData, 1, mCurrentHoverOnWindow.mLinkedPlayer.mPlayerWindow.getShopSourceCharacter());

                        // Adds the sell-price line to the item description while a shop or shop
                        // confirmation window is open.
                        setFromItem(mCurrentHoverOnWindow, temp.mLinkedItem, null, true, false, false, false, cLanguage.GUI_SHOP_SELLPRICE_SMARTBOX(sellPrice), false, false);
                    }
                    else
                    {
                        setFromItem(mCurrentHoverOnWindow, temp.mLinkedItem, null, true, false, false, false, null, false, false);
                    }
                    setTargetPosition(temp.mGameObject.transform.position);
                    return;
                }
            }
            else if (mCurrentHoverOnWindow is cWindow_Equipment)
            {
                if (mCurrentHoverOnButton != null && mCurrentHoverOnButton is cGUIButton_InvSlot)
                {
                    cGUIButton_InvSlot temp = (cGUIButton_InvSlot)mCurrentHoverOnButton;
                    // Equipment slots use a different flag from inventory slots when filling the
                    // item content.
                    setFromItem(mCurrentHoverOnWindow, temp.mLinkedItem, null, false, true, false, false, null, false, false);
                    setTargetPosition(temp.mGameObject.transform.position);
                    return;
                }
            }
            else if (mCurrentHoverOnWindow is cWindow_Shop)
            {
                if (mCurrentHoverOnButton != null)
                {
                    int slotIndex;
                    // Maps the hovered shop button to its inventory slot, with the slot index
                    // returned through the out argument.
                    cGUIButton_InvSlot temp = ((cWindow_Shop)mCurrentHoverOnWindow).getInvSlotFromPotentialBuyButton(mCurrentHoverOnButton, out slotIndex);
                    if (temp != null)
                    {
                        // An empty shop slot still fills the box but returns without moving its
                        // target position.
                        if (temp.mLinkedItem == null)
                        {
                            setFromItem(mCurrentHoverOnWindow, temp.mLinkedItem, null, false, false, true, false, null, false, false);
                            return;
                        }

                        cShopData shopData = ((cWindow_Shop)mCurrentHoverOnWindow).mCurrentlySyncedShopData;
                        // A locked shop item shows the locked message and passes true for the
                        // extra flag. Both locked and unlocked calls pass the slot index.
                        if (shopData != null && shopData.isShopItemLocked(temp.mLinkedItem))
                        {
                            setFromItem(mCurrentHoverOnWindow, temp.mLinkedItem, null, false, false, true, false, cLanguage.GUI_SHOP_ITEMISLOCKED, true, false, slotIndex);
                        }
                        else
                        {
                            setFromItem(mCurrentHoverOnWindow, temp.mLinkedItem, null, false, false, true, false, null, false, false, slotIndex);
                        }
                        setTargetPosition(temp.mGameObject.transform.position);
                        return;
                    }
                }
            }
            else if (mCurrentHoverOnWindow is cWindow_Enchanting)
            {
                if (mCurrentHoverOnButton != null && mCurrentHoverOnButton is cGUIButton_InvSlot)
                {
                    cGUIButton_InvSlot temp = (cGUIButton_InvSlot)mCurrentHoverOnButton;
                    if (temp.mLinkedItem == null)
                    {
                        // An empty enchanting slot shows fixed help text, one for the
                        // item-to-enchant slot and one for the Power Gem slots.
                        if (System.Object.ReferenceEquals(temp, ((cWindow_Enchanting)mCurrentHoverOnWindow).mButton_ItemToEnchant))
                        {
                            setAsText("Enchanting", "Place a weapon or piece of equipment here that you want to enchant with Power Gems");
                        }
                        else
                        {
                            setAsText("Enchanting", "Place Power Gems in these slots to apply to the equipment.");
                        }
                    }
                    else
                    {
                        string message = null;
                        // A gem slot holding an item with craft data, while an item is placed to
                        // enchant, gets an incompatibility message when the gem does not fit that
                        // item.
                        if (!System.Object.ReferenceEquals(temp, ((cWindow_Enchanting)mCurrentHoverOnWindow).mButton_ItemToEnchant) &&
                            temp.mLinkedItem.mItemData.mCraftData_CanBeNull != null)
                        {
                            cItem itemToEnchant = ((cWindow_Enchanting)mCurrentHoverOnWindow).mItemToEnchant;
                            if (itemToEnchant != null)
                            {
                                if (!DBRecipe.powerGem_IsCompatibleWithItem(temp.mLinkedItem.mItemData, itemToEnchant))
                                {
                                    message = cLanguage.CRAFT_ENCHANTMENT_INCOMPATIBLE;
                                }
                            }
                        }

                        setFromItem(mCurrentHoverOnWindow, temp.mLinkedItem, null, false, false, true, false, message, false, false);
                    }
                    setTargetPosition(temp.mGameObject.transform.position);
                    return;
                }
            }
            else if (mCurrentHoverOnWindow is cWindow_Crafting)
            {
                if (mCurrentHoverOnButton != null && mCurrentHoverOnButton is cGUIButton_InvSlot)
                {
                    cGUIButton_InvSlot temp = (cGUIButton_InvSlot)mCurrentHoverOnButton;

                    cWindow_Crafting craftingWindow = (mCurrentHoverOnWindow as cWindow_Crafting);
                    // The crafting result slot shows the recipe name only when the current recipe
                    // asks for it. Crafting slots pass item data rather than an item.
                    if (System.Object.ReferenceEquals(temp, craftingWindow.mInvSlot_Result) &&
                        craftingWindow.mRecipeResolvedCurrent != null && craftingWindow.mRecipeResolvedCurrent.mShowRecipeNameInResultItemSmartBox)
                    {
                        setFromItem(mCurrentHoverOnWindow, null, temp.mLinkedItemData, false, false, false, false, craftingWindow.mRecipeResolvedCurrent.getName_ForJournal(), false, false);
                    }
                    else
                    {
                        setFromItem(mCurrentHoverOnWindow, null, temp.mLinkedItemData, false, false, false, false, null, false, false);
                    }
                    setTargetPosition(temp.mGameObject.transform.position);
                    return;
                }
            }
            else if (mCurrentHoverOnWindow is cWindow_Message)
            {
                if (mCurrentHoverOnButton != null && mCurrentHoverOnButton is cGUIButton_InvSlot)
                {
                    cGUIButton_InvSlot temp = (cGUIButton_InvSlot)mCurrentHoverOnButton;
                    setFromItem(mCurrentHoverOnWindow, temp.mLinkedItem, null, false, false, false, true, null, false, false);
                    setTargetPosition(temp.mGameObject.transform.position);
                    return;
                }
            }
            else if (mCurrentHoverOnWindow is cWindow_Rewards)
            {
                if (mCurrentHoverOnButton != null && mCurrentHoverOnButton is cGUIButton_InvSlot)
                {
                    cGUIButton_InvSlot temp = (cGUIButton_InvSlot)mCurrentHoverOnButton;
                    // Reward slots pass both the item and the item data.
                    setFromItem(mCurrentHoverOnWindow, temp.mLinkedItem, temp.mLinkedItemData, false, false, false, true, null, false, false);
                    setTargetPosition(temp.mGameObject.transform.position);
                    return;
                }
            }
            else if (mCurrentHoverOnWindow is cWindow_Journal)
            {
                if (mCurrentHoverOnButton != null)
                {
                    cWindow_Journal_Sub sub = ((cWindow_Journal)mCurrentHoverOnWindow).getJournalSub_FromGUIButton(mCurrentHoverOnButton);
                    // Journal and ability entries count only while their GameObject is active.
                    // Attribute entries below need only to exist.
                    if (sub != null && sub.mMainGameObject.activeSelf)
                    {
                        setFromJournal(sub, sub);
                        setTargetPosition(mCurrentHoverOnButton.mGameObject.transform.position);
                        return;
                    }
                }
            }
            else if (mCurrentHoverOnWindow is cWindow_Ability)
            {
                if (mCurrentHoverOnButton != null)
                {
                    cWindow_Ability_Sub_Item sub = ((cWindow_Ability)mCurrentHoverOnWindow).getAbilitySubItem_FromGUIButton(mCurrentHoverOnButton);
                    if (sub != null && sub.mMainGameObject.activeSelf)
                    {
                        setFromAbility(sub);
                        setTargetPosition(mCurrentHoverOnButton.mGameObject.transform.position);
                        return;
                    }
                }
            }
            else if (mCurrentHoverOnWindow is cWindow_Attributes)
            {
                if (mCurrentHoverOnButton != null)
                {
                    cWindow_Attributes_Sub sub = ((cWindow_Attributes)mCurrentHoverOnWindow).getAttributeSubItem_FromGUIButton(mCurrentHoverOnButton);
                    if (sub != null)
                    {
                        setFromAttribute(sub);
                        setTargetPosition(mCurrentHoverOnButton.mGameObject.transform.position);
                        return;
                    }
                }
            }
            else if (mCurrentHoverOnWindow is cWindow_Fullmap)
            {
                if (mCurrentHoverOnButton != null)
                {
                    cGUIButton_MapCursor fullmapCursor = ((cWindow_Fullmap)mCurrentHoverOnWindow).getMapCursorOver_FromGUIButton(mCurrentHoverOnButton);
                    if (fullmapCursor != null)
                    {
                        // A point of interest takes priority over a fishing area. A map cursor
                        // with neither returns without hiding and keeps the box's previous
                        // content.
                        if (fullmapCursor.mLinkedPOIData != null)
                        {
                            setFromPOI(fullmapCursor.mLinkedPOIData);
                            setTargetPosition(mCurrentHoverOnButton.mGameObject.transform.position);
                            return;
                        }
                        if (fullmapCursor.mLinkedFishingArea != null)
                        {
                            setFromFishingArea(fullmapCursor.mLinkedFishingArea);
                            setTargetPosition(mCurrentHoverOnButton.mGameObject.transform.position);
                        }
                        return;
                    }
                }
            }
        }
        // Reached when nothing hovered matched, so an active box hides.
        if (mIsActive)
        {
            setActive(false, true);
        }
    }
}
