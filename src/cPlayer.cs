/// <summary>
/// A local player: its input, its windows and the entity it controls. Player 0 is the main player.
/// </summary>
public class cPlayer
{
    public const int PLAYER_TOTAL = 2;

    public static cPlayer[] mStaticContainer;

    public int mIndex;
    public cInputManager mInputManager_Mem;
    public cPlayerWindow mPlayerWindow;
    public cDragAndDropManager mDragAndDropManager;
    public cEntity mCurrentlyControllingEntity;

    public cPlayer(int indexIn)
    {
        mIndex = indexIn;
        mInputManager_Mem = new cInputManager(this);
        mDragAndDropManager = new cDragAndDropManager();
    }

    public static void staticContainer_Create()
    {
        mStaticContainer = new cPlayer[PLAYER_TOTAL];
        for (int i = 0; i < mStaticContainer.Length; i++)
        {
            mStaticContainer[i] = new cPlayer(i);
        }
    }

    public static cPlayer getMainPlayer()
    {
        return (mStaticContainer != null) ? mStaticContainer[0] : null;
    }

    /// <summary>
    /// Every player forgets this frame's presses, so a press that changed the screen does nothing
    /// more on the new one.
    /// </summary>
    public static void staticContainer_ResetInputManagers()
    {
        if (mStaticContainer == null) return;
        for (int i = 0; i < mStaticContainer.Length; i++)
        {
            mStaticContainer[i].mInputManager_Mem.reset();
        }
    }

    public bool isMainPlayer()
    {
        return mIndex == 0;
    }
}
