/*
 * Holds the keyboard remapping in the static mKeyMapping dictionary, which loadRemap fills from
 * ACTION=KeyCode lines of a file in the persistent data folder. getKey looks an action up there
 * and falls back to the caller's default. The window itself only places itself and creates its
 * backdrop.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Keyboard remapping. The user's mapping is read from keyboardMapping.txt, one ACTION=KeyCode a line.
/// </summary>
public class cWindow_KeyboardRemap : cWindow
{
    public static cWindow_KeyboardRemap mSpecificClassInstance;

    public static Dictionary<string, KeyCode> mKeyMapping = new Dictionary<string, KeyCode>();

    static bool mHasAttemptedToLoadedAUserSetting = false;

    void Awake()
    {
        mOriginalLocalScale = transform.localScale;
        mSpecificClassInstance = this;
        mWindowType = WINDOWTYPE_CRITICAL;
    }

    void Start()
    {
        if (!mIsActive) gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        if (mSpecificClassInstance == this) mSpecificClassInstance = null;
    }

    public override void fullyInit()
    {
        if (mHasFullyInit) return;
        mHasFullyInit = true;

        mPositionAnchorX = 0.5f;
        mPositionAnchorY = 0.5f;
        windowPosition_Set();

        backdrop_Create(transform.Find("backdrop"));
        buttons_RecalcAllPixelSizes();
    }

    public static string getPath()
    {
        return Application.persistentDataPath + "/keyboardMapping.txt";
    }

    /// <summary>
    /// The key the user mapped to the action, else the default key.
    /// </summary>
    public static KeyCode getKey(string actionIn, KeyCode defaultIn)
    {
        KeyCode k;
        // Action names are matched exactly, case included, as trimmed from the file.
        return mKeyMapping.TryGetValue(actionIn, out k) ? k : defaultIn;
    }

    public bool loadRemap()
    {
        // Tried once a run
        if (mHasAttemptedToLoadedAUserSetting) return false;
        // Set before the file is read, so a missing or failing file is not read again in this run
        // either.
        mHasAttemptedToLoadedAUserSetting = true;

        try
        {
            if (!File.Exists(getPath())) return false;

            // Cleared only once the file exists, so a missing file keeps any mappings already
            // present. An exception while reading keeps the lines parsed before it.
            mKeyMapping.Clear();
            foreach (string line in File.ReadAllLines(getPath()))
            {
                int split = line.IndexOf('=');
                // Skips lines with no '=' and lines starting with '=', which have no action name.
                // "JUMP = Space" maps JUMP to Space. Key names are case-sensitive, and
                // Enum.TryParse also accepts a number.
                if (split <= 0) continue;
                KeyCode k;
                if (Enum.TryParse(line.Substring(split + 1).Trim(), out k))
                {
                    // A repeated action keeps the key from its last line.
                    mKeyMapping[line.Substring(0, split).Trim()] = k;
                }
            }
            // Returns true even if no line parsed.
            return true;
        }
        catch (Exception e)
        {
            cUtil.log("Load keyboard remapping failed! Exception: " + e.Message);
            return false;
        }
    }
}
