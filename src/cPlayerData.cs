using System.Collections.Generic;

/// <summary>
/// Everything a save keeps about one character: looks, modes, items and journal progress.
/// </summary>
public class cPlayerData
{
    public string mName = "";
    public int mLevel = 1;
    public int[] mAttribute_Total = new int[8];

    public int mHairType;
    public int mHairColor;
    public int mVoice;
    public int mSkinColor;

    public bool mMode_Hard;
    public bool mMode_PermaDeath;
    public bool mMode_SpeedRun;
    public bool mMode_RogueLike;

    public List<cItem> mInventory = new List<cItem>();
    public cItem[] mEquipment = new cItem[cItemData.EQUIPSLOT_TOTAL];

    //Progress, keyed by record name
    public Dictionary<string, int> mKills = new Dictionary<string, int>();
    public Dictionary<string, int> mFishCaught = new Dictionary<string, int>();
    public List<string> mItemsFound = new List<string>();
    public List<string> mRecipesUnlocked = new List<string>();
}
