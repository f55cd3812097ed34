/// <summary>
/// The four game save slots, the current one, and the entity built from it. The requests are
/// run by cASyncManager.
/// </summary>
public class cGameSaveManager
{
    /// <summary>
    /// createSlots makes one slot per index, and each slot derives its file path from that index.
    /// </summary>
    public const int GAMESAVE_TOTAL = 4;

    /// <summary>
    /// Filled during class initialization, so every slot object exists before any request runs.
    /// </summary>
    public static cGameSaveDataTQ[] mGameSaveData = createSlots();
    public static cGameSaveDataTQ mCurrentGameSave;
    public static cEntity mPlayerEntity;

    static cGameSaveDataTQ[] createSlots()
    {
        cGameSaveDataTQ[] slots = new cGameSaveDataTQ[GAMESAVE_TOTAL];
        for (int i = 0; i < slots.Length; i++)
        {
            slots[i] = new cGameSaveDataTQ(i);
        }
        return slots;
    }

    public static void resetFromLoad()
    {
        for (int i = 0; i < mGameSaveData.Length; i++)
        {
            mGameSaveData[i].reset();
        }
        // Also clears the selection and the entity; the slot objects themselves are kept.
        mCurrentGameSave = null;
        mPlayerEntity = null;
    }

    public static void setCurrentGameSaveIndex(int indexIn)
    {
        // An index outside 0..GAMESAVE_TOTAL-1 throws IndexOutOfRangeException.
        setCurrentGameSaveIndex_GS(mGameSaveData[indexIn]);
    }

    public static void setCurrentGameSaveIndex_GS(cGameSaveData gameSaveIn)
    {
        // The entity belongs to the save it was built from
        if (gameSaveIn != mCurrentGameSave) mPlayerEntity = null;
        // The cast throws InvalidCastException for a cGameSaveData that is not a cGameSaveDataTQ;
        // null passes through.
        mCurrentGameSave = (cGameSaveDataTQ)gameSaveIn;
    }

    public static cEntity playerEntity_Get(int indexIn)
    {
        // Only index 0 has an entity; any other index gives null.
        return indexIn == 0 ? mPlayerEntity : null;
    }

    public static cEntity playerEntity_GetSafe()
    {
        // Gives no entity unless a valid slot is selected.
        if (mCurrentGameSave == null || !mCurrentGameSave.isValid()) return null;
        return mPlayerEntity;
    }

    static cEntity entity_Create(cPlayerData pdIn)
    {
        cEntity e = new cEntity();
        e.mPlayerData = pdIn;
        return e;
    }

    public static bool request_LoadAllHeaders()
    {
        for (int i = 0; i < mGameSaveData.Length; i++)
        {
            // A broken file keeps its slot taken; only loading that save fails
            mGameSaveData[i].load();
        }

        // The slot list shows what was read
        cWindow_MainMenu_GameSaveSlots w = cWindow_MainMenu_GameSaveSlots.mSpecificClassInstance;
        if (w != null && w.mButton_GaveSaveSlot != null)
        {
            // Stops at whichever is shorter, the slots or the buttons.
            for (int i = 0; i < mGameSaveData.Length && i < w.mButton_GaveSaveSlot.Length; i++)
            {
                cGameSaveDataTQ gs = mGameSaveData[i];
                // A broken slot is valid with null player data, so its button gets an entity whose
                // mPlayerData is null.
                w.sync_GameSaveToGUIButton(w.mButton_GaveSaveSlot[i], gs.isValid() ? entity_Create(gs.mPlayerData) : null, gs);
            }
        }
        return true;
    }

    public static bool request_LoadCurrent()
    {
        // Cleared first so that every failure path leaves no entity.
        mPlayerEntity = null;
        if (mCurrentGameSave == null) return false;
        // load reads the file again. A false result covers a broken file; an invalid slot covers a
        // missing one.
        if (!mCurrentGameSave.load() || !mCurrentGameSave.isValid()) return false;

        // If the file vanished between load and this second read, readFile returns null and the
        // member access throws into the catch.
        try
        {
            // A copy of its own, so the game never changes the slot's data
            mPlayerEntity = entity_Create(mCurrentGameSave.readFile().mPlayerData);
            return true;
        }
        catch (System.Exception e)
        {
            cUtil.log("Load current game save failed! Exception: " + e.Message);
            return false;
        }
    }

    public static bool request_CreateCurrent()
    {
        mPlayerEntity = null;
        cGameSaveDataTQ gs = mCurrentGameSave;
        cWindow_MainMenu_GameSaveSlots w = cWindow_MainMenu_GameSaveSlots.mSpecificClassInstance;
        // Needs a selected slot and the slot window's creation module; otherwise the only change
        // is the cleared entity.
        if (gs == null || w == null || w.mPlayerCreationModule == null) return false;
        cGUIModule_PlayerCreation pc = w.mPlayerCreationModule;

        cPlayerData pd = new cPlayerData();
        // New characters start at level 1. Name, looks and mode flags come from the creation
        // module's fields and toggle buttons.
        pd.mLevel = 1;
        pd.mName = pc.mName;
        pd.mHairType = pc.mHairType;
        pd.mHairColor = pc.mHairColor;
        pd.mVoice = pc.mVoice;
        pd.mSkinColor = pc.mSkinColor;
        pd.mMode_Hard = pc.mModeButton_HardMode.mIsOn;
        pd.mMode_PermaDeath = pc.mModeButton_PermaDeath.mIsOn;
        pd.mMode_SpeedRun = pc.mModeButton_SpeedRun.mIsOn;
        pd.mMode_RogueLike = pc.mModeButton_RogueLike.mIsOn;

        // Drops the slot's old data before taking the new character.
        gs.reset();
        gs.mPlayerData = pd;
        gs.mIsValid = true;
        // A failed write empties the slot again, so it does not keep a character that was never
        // written.
        if (!gs.save())
        {
            gs.reset();
            return false;
        }
        // Reloads from disk, so the entity is built from what was actually written.
        return request_LoadCurrent();
    }

    public static void request_DeleteCurrent()
    {
        mPlayerEntity = null;
        if (mCurrentGameSave == null) return;
        // delete resets the slot. mCurrentGameSave still points to it, and it now reads as
        // invalid.
        mCurrentGameSave.delete();
    }
}
