/*
 * A secondary smart box that the main smart box places next to or above itself. The main box calls
 * ensureInCorrectPosition each time it positions itself, passing whether the two boxes should be
 * stacked vertically. module_Complete grows the backdrop to fit the content added to this box,
 * then activates it. The Use button asks the game to use whichever item this box is linked to.
 */
using UnityEngine;

public class cWindow_SmartBoxModular_Comparison : cWindow_SmartBoxModular
{
    public void Awake()
    {
        mIsMainSmartBox = false; //If we do this after base.Awake(), the setActive calls will cause to get going first.

        base.Awake();
    }

    private void OnDestroy()
    {
    }

    public void ensureInCorrectPosition(cWindow_SmartBoxModular_Main mainWindowIn, bool shouldBePlacedAbove)
    {
        // A hidden box keeps its last position, so it does not follow the main box until it is
        // active again.
        if (!mIsActive)
        {
            return;
        }
        // The main box passes true only when the screen's safe area is tall enough to hold both
        // boxes stacked.
        if (shouldBePlacedAbove)
        {
            // Stacked placement keeps the main box's x and moves up by this box's own height in
            // screen units.
            float yHeight = cUtil.windowOrButtonPositionToScreen(getH());
            mRectTransform.position = new Vector2(mainWindowIn.mRectTransform.position.x, mainWindowIn.mRectTransform.position.y + yHeight);
        }
        else
        {
            // Centre-to-centre distance so the two boxes touch edge to edge, e.g. half widths 100
            // and 80 give an offset of 180, converted to screen units like the height above.
            float xOffset = cUtil.windowOrButtonPositionToScreen(mainWindowIn.getHalfW() + getHalfW());
            if (mainWindowIn.mCurrentHoverOnWindow != null && mainWindowIn.mCurrentHoverOnWindow.mSmartBox_ShouldBeToTheLeft)
            {
                // Mirrors the offset so the box sits on the left when the hovered window asks for
                // its smart box on that side.
                xOffset *= -1;
            }
            mRectTransform.position = new Vector2(mainWindowIn.mRectTransform.position.x + xOffset,
                                                mainWindowIn.mRectTransform.position.y);
        }
    }

    public override void module_Complete()
    {
        // Two paddings close off the content before the backdrop is scaled. The scale is content
        // height over the backdrop's original scaled height, times its original y scale: content
        // 300, original 150 and scale 1 give 2.
        mModularResize_CurrentY += mModularResize_PaddingBetweenModules * 2;
        float newButtonYScaler = mModularResize_CurrentY / mModularResize_BackdropOriginalRectTransform_SizeY_Scaled * mModularResize_BackdropOriginalScaleY;
        mButton_Backdrop.mRectTransform.localScale = new Vector2(mButton_Backdrop.mRectTransform.localScale.x, newButtonYScaler);
        // The bottom frame piece sits at the negative running height because the content grows
        // downward from the top anchor.
        mModularResize_FrameBottom.localPosition = new Vector2(mModularResize_FrameBottom.localPosition.x, -mModularResize_CurrentY);
        mButton_Backdrop.recalcPixelSize();

        // This padding only raises the running height and does not change the backdrop that was
        // just sized.
        mModularResize_CurrentY += mModularResize_PaddingBetweenModules * 1;
        setActive(true, true);
    }

    public override bool button_HandleClick(cGUIButton bIn, cClickInfo clickInfoIn)
    {
        // Shoulder presses return false so they are not consumed here.
        if (clickInfoIn.mJoypad_L1 || clickInfoIn.mJoypad_R1)
        {
            return false;
        }

        if (System.Object.ReferenceEquals(bIn, mButtonUse))
        {
            // A live item takes priority over bare item data. The click still returns true when
            // neither is linked.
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


}
