/*
 * Reads and writes one save slot as an indented JSON file using System.Text.Json. cGameSaveDataTQ
 * keeps the slot's data in its own fields and copies them to or from a cGameSaveDataTQ_File on
 * each save and read. The item converter writes each item record by name and looks it up by name
 * on read. load resets first and then fills the fields from readFile: a missing file leaves the
 * slot invalid, while a broken file leaves it marked valid with no data and returns false.
 */
using System;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;

/// <summary>
/// What a slot's file holds: the character and its progress, whether its perma-death run has ended,
/// and the speedrun time.
/// </summary>
public class cGameSaveDataTQ_File
{
    public cPlayerData mPlayerData;
    public bool mPermaDeath_Complete;
    public int mSpeedRunTime_H;
    public int mSpeedRunTime_M;
    public float mSpeedRunTime_S;
}

/// <summary>
/// Items are written by their record name and found again in DBItem when read.
/// </summary>
public class cGameSaveDataTQ_ItemDataConverter : JsonConverter<cItemData>
{
    public override cItemData Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        // Looks the record up by the stored string; readFile later removes items whose mItemData
        // came back null.
        return DBItem.getSafe_ByName(reader.GetString());
    }

    public override void Write(Utf8JsonWriter writer, cItemData value, JsonSerializerOptions options)
    {
        // Only the name goes into the file, so none of the record's other fields are stored.
        writer.WriteStringValue(value.mName);
    }
}

public class cGameSaveDataTQ : cGameSaveData
{
    public cPlayerData mPlayerData;
    public bool mPermaDeath_Complete;
    public int mSpeedRunTime_H;
    public int mSpeedRunTime_M;
    public float mSpeedRunTime_S;

    /// <summary>
    /// Built once by getJsonOptions and then shared by every slot.
    /// </summary>
    private static JsonSerializerOptions mJsonOptions;

    public cGameSaveDataTQ(int indexIn) : base(indexIn)
    {
    }

    static JsonSerializerOptions getJsonOptions()
    {
        if (mJsonOptions == null)
        {
            // IncludeFields is needed because these types keep their data in public fields, which
            // System.Text.Json skips by default.
            mJsonOptions = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true };
            mJsonOptions.Converters.Add(new cGameSaveDataTQ_ItemDataConverter());
        }
        return mJsonOptions;
    }

    public void reset()
    {
        mIsValid = false;
        mPlayerData = null;
        mPermaDeath_Complete = false;
        mSpeedRunTime_H = 0;
        mSpeedRunTime_M = 0;
        mSpeedRunTime_S = 0f;
    }

    /// <summary>
    /// Null when there is no file; throws when the file is broken.
    /// </summary>
    public cGameSaveDataTQ_File readFile()
    {
        string path = getPath();
        // A missing file means an empty slot, not an error.
        if (!File.Exists(path)) return null;

        cGameSaveDataTQ_File f = JsonSerializer.Deserialize<cGameSaveDataTQ_File>(File.ReadAllText(path), getJsonOptions());
        // A file without player data counts as broken, so load takes its catch path.
        if (f == null || f.mPlayerData == null) throw new Exception("No player data in " + path);

        // Items whose record no longer exists are dropped
        cPlayerData pd = f.mPlayerData;
        // Removes null entries and items whose record lookup gave null, so later code never sees
        // an item without data.
        pd.mInventory.RemoveAll(i => i == null || i.mItemData == null);
        for (int i = 0; i < pd.mEquipment.Length; i++)
        {
            // Equipment is handled the same way, but the array keeps its length and the slot is
            // set to null.
            if (pd.mEquipment[i] != null && pd.mEquipment[i].mItemData == null) pd.mEquipment[i] = null;
        }
        return f;
    }

    /// <summary>
    /// A missing file leaves the slot empty; false when the file is broken, the slot then stays taken.
    /// </summary>
    public bool load()
    {
        reset();
        try
        {
            cGameSaveDataTQ_File f = readFile();
            // reset has already cleared mIsValid, so an absent file returns true with the slot
            // empty.
            if (f == null) return true;

            mPlayerData = f.mPlayerData;
            mPermaDeath_Complete = f.mPermaDeath_Complete;
            mSpeedRunTime_H = f.mSpeedRunTime_H;
            mSpeedRunTime_M = f.mSpeedRunTime_M;
            mSpeedRunTime_S = f.mSpeedRunTime_S;
            mIsValid = true;
            return true;
        }
        catch (Exception e)
        {
            cUtil.log("Load game save " + mIndexInContainer_ + " failed! Exception: " + e.Message);
            reset();
            // Left valid with null player data, so the slot shows as taken. The false return is
            // what makes request_LoadCurrent fail for it.
            mIsValid = true;
            return false;
        }
    }

    public bool save()
    {
        try
        {
            cGameSaveDataTQ_File f = new cGameSaveDataTQ_File();
            f.mPlayerData = mPlayerData;
            f.mPermaDeath_Complete = mPermaDeath_Complete;
            f.mSpeedRunTime_H = mSpeedRunTime_H;
            f.mSpeedRunTime_M = mSpeedRunTime_M;
            f.mSpeedRunTime_S = mSpeedRunTime_S;

            // Creates the save folder if needed; CreateDirectory does nothing when the folder
            // already exists.
            Directory.CreateDirectory(Path.GetDirectoryName(getPath()));
            // Replaces the whole file with the current fields.
            File.WriteAllText(getPath(), JsonSerializer.Serialize(f, getJsonOptions()));
            return true;
        }
        catch (Exception e)
        {
            cUtil.log("Save game save " + mIndexInContainer_ + " failed! Exception: " + e.Message);
            return false;
        }
    }

    public void delete()
    {
        try
        {
            if (File.Exists(getPath())) File.Delete(getPath());
        }
        catch (Exception e)
        {
            cUtil.log("Delete game save " + mIndexInContainer_ + " failed! Exception: " + e.Message);
        }
        // Runs even when deleting throws, so in memory the slot always reads as empty afterwards.
        reset();
    }
}
