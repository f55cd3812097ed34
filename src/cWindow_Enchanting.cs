/// <summary>
/// Enchanting window (not in these scenes); the smart box reads the item-to-enchant slot and item.
/// </summary>
public class cWindow_Enchanting : cWindow
{
    [System.NonSerialized] public cGUIButton_InvSlot mButton_ItemToEnchant;
    [System.NonSerialized] public cItem mItemToEnchant;
}
