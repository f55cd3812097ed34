/// <summary>
/// A stack of one kind of item held by a character.
/// </summary>
public class cItem
{
    public cItemData mItemData;
    public int mCount = 1;

    public cItem() { }

    public cItem(cItemData itemDataIn, int countIn)
    {
        mItemData = itemDataIn;
        mCount = countIn;
    }
}
