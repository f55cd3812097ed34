using UnityEngine;

/// <summary>
/// A button that shows an item, or an item type with no instance.
/// </summary>
public class cGUIButton_InvSlot : cGUIButton
{
    public cItem mLinkedItem;
    public cItemData mLinkedItemData;

    public cGUIButton_InvSlot(cWindow parentWindowIn, Transform tIn) : base(parentWindowIn, tIn) { }
}
