public class cWindow_Attributes_Sub
{
    public cGUIButton mButton_Main;
    public string mName;
    public string mDescription;
}

/// <summary>
/// Attributes window (not in these scenes); the smart box looks up the entry behind a button.
/// </summary>
public class cWindow_Attributes : cWindow
{
    [System.NonSerialized] public cWindow_Attributes_Sub[] mSubs;

    public cWindow_Attributes_Sub getAttributeSubItem_FromGUIButton(cGUIButton b)
    {
        if (mSubs == null) { return null; }
        for (int i = 0; i < mSubs.Length; i++)
        {
            if (mSubs[i].mButton_Main == b) { return mSubs[i]; }
        }
        return null;
    }
}
