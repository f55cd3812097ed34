/*
 * Describes a kind of creature for the hunting journal: its name, a GUI sprite looked up by that
 * name, and the kills needed to complete its entry.
 */
using UnityEngine;

/// <summary>
/// Database record of a kind of creature.
/// </summary>
public class cEntityData
{
    public string mName;
    public Sprite mSprite_GUIOnly;
    public bool mHuntingJournal_IncludedInHuntingJournal = true;
    public int mHuntingJournal_KillsForComplete = 1;

    public cEntityData(string nameIn, int killsForCompleteIn, bool includedInHuntingJournalIn = true)
    {
        mName = nameIn;
        mHuntingJournal_KillsForComplete = killsForCompleteIn;
        mHuntingJournal_IncludedInHuntingJournal = includedInHuntingJournalIn;
        mSprite_GUIOnly = DBItem.sprite_Get(nameIn);
    }

    /// <summary>
    /// Details show after one kill, whatever mHuntingJournal_KillsForComplete is; null player data
    /// or no recorded kills gives false.
    /// </summary>
    public bool huntingJournal_CanShowDetails(cPlayerData playerDataIn)
    {
        int kills;
        return (playerDataIn != null) && playerDataIn.mKills.TryGetValue(mName, out kills) && (kills >= 1);
    }
}
