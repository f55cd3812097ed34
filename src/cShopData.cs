using System.Collections.Generic;

/// <summary>
/// A shop's stock. Items with a lock can't be bought until the current player meets it.
/// </summary>
public class cShopData
{
    public Dictionary<cItem, cLock> mItemLocks = new Dictionary<cItem, cLock>();

    public bool isShopItemLocked(cItem itemIn)
    {
        cLock l;
        if ((itemIn == null) || !mItemLocks.TryGetValue(itemIn, out l)) { return false; }
        return !l.isMetBy(cFormulaManagerTQ.playerData_GetCurrent());
    }
}
