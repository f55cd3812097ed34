/// <summary>
/// Save requests. setState starts a request; its result state is set on the next updateManual.
/// </summary>
public class cASyncManager
{
    public const int STATE_LOADHEADERS = 10;
    public const int STATE_LOADHEADERS_DONE = 13;
    public const int STATE_LOADHEADERS_FAILED = 14;
    public const int STATE_LOADCURRENT = 20;
    public const int STATE_LOADCURRENT_DONE = 21;
    public const int STATE_CREATECURRENT = 30;
    public const int STATE_CREATECURRENT_DONE = 31;
    public const int STATE_LOADORCREATE_FAILED = 32;
    public const int STATE_DELETECURRENT = 40;
    public const int STATE_DELETECURRENT_DONE = 41;

    /// <summary>
    /// Holds either a request state or the result that updateManual puts in its place.
    /// </summary>
    public static int mState;
    private static bool mHasRequestPending;

    /// <summary>
    /// Only records the request; the save work happens on the next updateManual.
    /// </summary>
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
        // Each setState is handled once, so later calls leave the result state as it is.
        if (!mHasRequestPending) return;
        mHasRequestPending = false;

        // A state with no case here, such as a result value passed to setState, only clears the
        // pending flag.
        switch (mState)
        {
            case STATE_LOADHEADERS: mState = cGameSaveManager.request_LoadAllHeaders() ? STATE_LOADHEADERS_DONE : STATE_LOADHEADERS_FAILED; break;
            // Load and create failures share STATE_LOADORCREATE_FAILED, while deletion always ends
            // in STATE_DELETECURRENT_DONE.
            case STATE_LOADCURRENT: mState = cGameSaveManager.request_LoadCurrent() ? STATE_LOADCURRENT_DONE : STATE_LOADORCREATE_FAILED; break;
            case STATE_CREATECURRENT: mState = cGameSaveManager.request_CreateCurrent() ? STATE_CREATECURRENT_DONE : STATE_LOADORCREATE_FAILED; break;
            case STATE_DELETECURRENT: cGameSaveManager.request_DeleteCurrent(); mState = STATE_DELETECURRENT_DONE; break;
        }
    }
}
