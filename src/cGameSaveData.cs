using UnityEngine;

/// <summary>
/// One game save slot. Each slot is one file under the persistent data path.
/// </summary>
public class cGameSaveData
{
    public int mIndexInContainer_;
    public bool mIsValid;

    public cGameSaveData(int indexIn)
    {
        mIndexInContainer_ = indexIn;
    }

    public bool isValid()
    {
        return mIsValid;
    }

    public string getPath()
    {
        return Application.persistentDataPath + "/gameSave_" + mIndexInContainer_ + ".json";
    }
}
