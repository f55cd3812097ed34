/// <summary>
/// Full map window (not in these scenes); the smart box reads its context and map cursors.
/// </summary>
public class cWindow_Fullmap : cWindow
{
    public const int CONTEXT_FASTTRAVEL = 2;

    [System.NonSerialized] public int mContext;
    [System.NonSerialized] public cGUIButton_MapCursor[] mMapCursors;

    public bool isContext_FastTravel()
    {
        return mContext == CONTEXT_FASTTRAVEL;
    }

    public cGUIButton_MapCursor getMapCursorOver_FromGUIButton(cGUIButton b)
    {
        if (mMapCursors == null) { return null; }
        for (int i = 0; i < mMapCursors.Length; i++)
        {
            if (mMapCursors[i] == b) { return mMapCursors[i]; }
        }
        return null;
    }
}
