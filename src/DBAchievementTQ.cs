/// <summary>
/// The achievements the game's code refers to by name (records made by DBAchievement.init).
/// </summary>
public static class DBAchievementTQ
{
    public static cAchievementData aJournalComplete_Item;
    public static cAchievementData aJournalComplete_Hunting;
    public static cAchievementData aJournalComplete_Fishing;
}
