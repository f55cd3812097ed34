/*
 * A main menu save slot button. It shows focus by setting its sub-button's alpha to 1 or 0, moves
 * to the original or a given position while keeping the original z, and labels itself from a
 * save's player data.
 */
using UnityEngine;

/// <summary>
/// A main menu slot showing one game save. Its sub-button is the focus highlight.
/// </summary>
public class cGUIButton_GameSaveSlot : cGUIButton
{
    public CanvasGroup mSubButton_CanvasGroup;
    public bool mIsFocused;

    public cGUIButton_GameSaveSlot(cWindow parentWindowIn, Transform tIn, int indexIn, Transform subButtonTransformIn) : base(parentWindowIn, tIn)
    {
        mIndex = indexIn;
        if (subButtonTransformIn) mSubButton_CanvasGroup = subButtonTransformIn.GetComponent<CanvasGroup>();
        // Every slot starts unfocused, with the highlight hidden.
        focus_Set(false);
    }

    public void focus_Set(bool valIn)
    {
        mIsFocused = valIn;
        if (mSubButton_CanvasGroup) mSubButton_CanvasGroup.alpha = valIn ? 1f : 0f;
    }

    public void movement_MoveTo_OriginalPosition(float speedMultIn)
    {
        movement_Set(mOriginalLocalPosition, speedMultIn);
    }

    public void movement_MoveTo_LocalPosition(float xIn, float yIn, float speedMultIn)
    {
        movement_Set(new Vector3(xIn, yIn, mOriginalLocalPosition.z), speedMultIn);
    }

    public void syncToGameSave(cEntity entityIn, cGameSaveDataTQ saveDataIn, bool isValidIn)
    {
        // Player data on the live entity wins over the stored save's data.
        cPlayerData p = null;
        if (entityIn != null && entityIn.mPlayerData != null) p = entityIn.mPlayerData;
        else if (saveDataIn != null) p = saveDataIn.mPlayerData;

        // An invalid slot reads Empty even when player data exists; a valid slot with no player
        // data reads Damaged Save; otherwise a player named Hero at level 3 gives Hero and Level 3
        // on two lines.
        if (!isValidIn)
        {
            setText("Empty");
            return;
        }
        if (p == null)
        {
            setText("Damaged Save");
            return;
        }
        setText(p.mName + "\nLevel " + p.mLevel);
    }
}
