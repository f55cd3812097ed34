/// <summary>
/// Save requests. setState starts a request; its result state is set on the next updateManual.
/// 10 load the slot headers -> 13 done / 14 failed; 20 load the current save -> 21 / 32;
/// 30 create the current save -> 31 / 32; 40 delete the current save -> 41.
/// </summary>
public class cASyncManager
{
    public static int mState;
    private static bool mHasRequestPending;

    public static void setState(int stateIn)
    {
        mState = stateIn;
        mHasRequestPending = true;
    }

    public static bool checkState(int stateIn)
    {
        return mState == stateIn;
    }

    public static void updateManual()
    {
        if (!mHasRequestPending) return;
        mHasRequestPending = false;

        switch (mState)
        {
            case 10: mState = cGameSaveManager.request_LoadAllHeaders() ? 13 : 14; break;
            case 20: mState = cGameSaveManager.request_LoadCurrent() ? 21 : 32; break;
            case 30: mState = cGameSaveManager.request_CreateCurrent() ? 31 : 32; break;
            case 40: cGameSaveManager.request_DeleteCurrent(); mState = 41; break;
        }
    }
}
