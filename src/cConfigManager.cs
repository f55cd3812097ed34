/*
 * Saves and loads the settings kept across games as indented JSON in config.json under the
 * persistent data path. saveConfig copies the static values into a cConfigManager_File and writes
 * it. loadConfig reads the file and copies each value back into the same statics. Both catch any
 * exception, log it and return false, so a missing, unreadable or malformed file leaves the
 * current values as they were.
 */
using System;
using System.IO;
using System.Text.Json;
using UnityEngine;

/// <summary>
/// What the config file holds.
/// </summary>
public class cConfigManager_File
{
    public bool mHasShownNews_1;
    /// <summary>
    /// Starts at the counter's current value, so when the file lacks this field, loading writes the
    /// same value back and the counter is unchanged.
    /// </summary>
    public int mReviewBeg_TimesLeftToShow = cWindow_MainMenu_GameSaveSlots.mReviewBeg_TimesLeftToShow;
    public bool[] mAchievements;
}

/// <summary>
/// Settings kept across games and sessions: news shown, the review counter and the achievements.
/// </summary>
public class cConfigManager
{
    public static bool mHasShownNews_1 = false;

    /// <summary>
    /// IncludeFields is needed because cConfigManager_File has only public fields, which the
    /// serializer would otherwise skip.
    /// </summary>
    static JsonSerializerOptions mJsonOptions = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true };

    public static string getPath()
    {
        return Application.persistentDataPath + "/config.json";
    }

    public static bool loadConfig()
    {
        try
        {
            if (!File.Exists(getPath())) return false;
            cConfigManager_File f = JsonSerializer.Deserialize<cConfigManager_File>(File.ReadAllText(getPath()), mJsonOptions);
            if (f == null) return false;

            mHasShownNews_1 = f.mHasShownNews_1;
            cWindow_MainMenu_GameSaveSlots.mReviewBeg_TimesLeftToShow = f.mReviewBeg_TimesLeftToShow;
            // A file with no achievements array leaves the achievement flags as they are.
            if (f.mAchievements != null) DBAchievement.setSavedFlags(f.mAchievements);
            return true;
        }
        catch (Exception e)
        {
            cUtil.log("Load config failed! Exception: " + e.Message);
            return false;
        }
    }

    public static bool saveConfig()
    {
        try
        {
            cConfigManager_File f = new cConfigManager_File();
            f.mHasShownNews_1 = mHasShownNews_1;
            f.mReviewBeg_TimesLeftToShow = cWindow_MainMenu_GameSaveSlots.mReviewBeg_TimesLeftToShow;
            f.mAchievements = DBAchievement.getSavedFlags();

            Directory.CreateDirectory(Path.GetDirectoryName(getPath()));
            File.WriteAllText(getPath(), JsonSerializer.Serialize(f, mJsonOptions));
            return true;
        }
        catch (Exception e)
        {
            cUtil.log("Save config failed! Exception: " + e.Message);
            return false;
        }
    }
}
