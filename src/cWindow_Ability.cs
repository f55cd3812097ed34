using UnityEngine;

public class cWindow_Ability_Sub_Item
{
    public GameObject mMainGameObject;
    public cGUIButton mButton_Main;
    public string mName;
    public string mDescription;
}

/// <summary>
/// Ability window (not in these scenes); the smart box looks up the entry behind a button.
/// </summary>
public class cWindow_Ability : cWindow
{
    [System.NonSerialized] public cWindow_Ability_Sub_Item[] mSubItems;

    public cWindow_Ability_Sub_Item getAbilitySubItem_FromGUIButton(cGUIButton b)
    {
        if (mSubItems == null) { return null; }
        for (int i = 0; i < mSubItems.Length; i++)
        {
            if (mSubItems[i].mButton_Main == b) { return mSubItems[i]; }
        }
        return null;
    }
}
