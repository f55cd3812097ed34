/// <summary>
/// Shop window (not in these scenes); the smart box reads its buy slots and shop data.
/// </summary>
public class cWindow_Shop : cWindow
{
    [System.NonSerialized] public cGUIButton_InvSlot[] mBuySlots;
    [System.NonSerialized] public cShopData mCurrentlySyncedShopData;

    /// <summary>
    /// The buy slot that is bIn, with its index; null and -1 when bIn is not a buy slot.
    /// </summary>
    public cGUIButton_InvSlot getInvSlotFromPotentialBuyButton(cGUIButton bIn, out int slotIndexOut)
    {
        if (mBuySlots != null)
        {
            for (int i = 0; i < mBuySlots.Length; i++)
            {
                if (System.Object.ReferenceEquals(mBuySlots[i], bIn))
                {
                    slotIndexOut = i;
                    return mBuySlots[i];
                }
            }
        }
        slotIndexOut = -1;
        return null;
    }
}
