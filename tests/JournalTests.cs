/*
 * Checks the journal window's pages, completion titles, hidden entries, goal unlocking and recipe
 * choice through host runs on hand-written saves. prepare writes config.json and a slot 0 save
 * into a fresh data folder, game loads that slot and enters the world before running the given
 * input, and show picks one section of the output by its order among the show markers.
 */
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

public class JournalTests
{
    /// <summary>
    /// Kill counts that, by the percentages the tests expect, fill each listed hunting entry: Slime
    /// at 10 shows 100% and at 1 shows 10%, Rat at 3 shows 30%.
    /// </summary>
    const string ALL_KILLS = "\"Slime\":10,\"Rat\":10,\"Bat\":8,\"Wolf\":6,\"Boar\":6,\"Goblin\":8,\"Spider\":8,\"Skeleton\":5,\"Bandit\":5,\"Ghost\":4,\"Troll\":3";

    //A data folder holding a hand-written save in slot 0 (news already shown, so no message comes up).
    static string prepare(string killsIn, string fishIn, string itemsIn, int levelIn)
    {
        string dir = cHostRun.newDataFolder();
        File.WriteAllText(Path.Combine(dir, "config.json"), "{\"mHasShownNews_1\":true}");
        File.WriteAllText(Path.Combine(dir, "gameSave_0.json"), "{\"mPlayerData\":{\"mName\":\"Ada\",\"mLevel\":" + levelIn +
            ",\"mKills\":{" + killsIn + "},\"mFishCaught\":{" + fishIn + "},\"mItemsFound\":[" + itemsIn + "],\"mRecipesUnlocked\":[]}}");
        return dir;
    }

    static string game(string dirIn, string linesIn)
    {
        // Pad 1 joins and presses button 0 before slot 0 is chosen, and 60 frames pass after
        // entering the game before the given lines run.
        return cHostRun.run(dirIn, "pad 1 on; frames 10; pad 1 button 0; frames 20; click mainMenu/buttonSlot0; frames 10; " +
            "click mainMenu/enterGame; frames 60; " + linesIn);
    }

    static string show(string outputIn, int indexIn)
    {
        // The text before the first marker sits at split index 0, hence the +1, so index 0 is the
        // first show.
        return outputIn.Split("--- show ---")[indexIn + 1];
    }

    [Fact]
    public void journal_HuntingOnPreparedSave_ShowsTitleSlotsAndPages()
    {
        string output = game(prepare("\"Slime\":10,\"Rat\":3", "", "", 1),
            "key J; frames 20; show; click journal/pageNext; frames 20; show; pad 1 button 5; frames 20; show; key Escape; frames 20; show");
        Assert.DoesNotContain("STDERR", output);
        string page1 = show(output, 0);
        // Twelve hunting entries with one complete: 1/12 is 8.3%, shown as 8%. Ten fit a page, so
        // the eleventh and twelfth appear on page 2 as entry0 and entry1.
        Assert.Contains("journal/imgNamebar/text: \"Hunting Journal - 8%\"", page1);
        Assert.Contains("entry0/name: \"Slime\"", page1);
        Assert.Contains("entry0/progressValue: \"100%\"", page1);
        Assert.Contains("entry0/complete: [complete]", page1);
        Assert.Contains("entry1/name: \"Rat\"", page1);
        Assert.Contains("entry1/progressValue: \"30%\"", page1);
        Assert.DoesNotContain("entry1/complete", page1);
        Assert.Contains("entry9/name: \"???\"", page1);
        Assert.Contains("journal/pageText: \"1/2\"", page1);

        string page2 = show(output, 1);
        Assert.Contains("journal/pageText: \"2/2\"", page2);
        Assert.Contains("entry1/name: \"???\"", page2);
        Assert.DoesNotContain("entry2", page2);

        // R1 on the last page wraps to the first
        Assert.Contains("journal/pageText: \"1/2\"", show(output, 2));
        // Escape closes the journal, so the last show holds no journal lines.
        Assert.DoesNotContain("journal/", show(output, 3));
    }

    [Fact]
    public void entries_NotRevealed_ShowQuestionMarksAndZero()
    {
        // Slime at 1 of 10 shows its name and 10%; Rat at 0 stays hidden as ??? with 0% and no
        // sprite. Keys J, F and K open the hunting, fishing and item pages in turn.
        string output = game(prepare("\"Slime\":1,\"Rat\":0", "\"Minnow\":1,\"Perch\":0", "\"Bread\"", 4),
            "key J; frames 20; show; key F; frames 20; show; key K; frames 20; show");
        string hunting = show(output, 0);
        Assert.Contains("entry0/name: \"Slime\"", hunting);
        Assert.Contains("entry0/progressValue: \"10%\"", hunting);
        Assert.Contains("entry1/name: \"???\"", hunting);
        Assert.Contains("entry1/progressValue: \"0%\"", hunting);
        Assert.DoesNotContain("entry1/sprite", hunting);

        string fishing = show(output, 1);
        Assert.Contains("entry0/name: \"Minnow\"", fishing);
        Assert.Contains("entry1/name: \"???\"", fishing);

        // Items: found, equipment below the level (level 4 item at 90% < 4), and the rest hidden
        string items = show(output, 2);
        Assert.Contains("entry7/name: \"Bread\"", items);
        Assert.Contains("entry7/progressValue: \"Found\"", items);
        Assert.Contains("entry2/name: \"Leather Armour\"", items);
        Assert.Contains("entry2/progressValue: \"Not found\"", items);
        Assert.DoesNotContain("entry2/complete", items);
        Assert.Contains("entry1/name: \"???\"", items);
    }

    [Fact]
    public void completion_CountsOnlyCompleteEntries_GoldWhenAll()
    {
        // Rat one short at 9 and Dragon added: 11 of 12 is 91.7%, shown as 91%, so the percentage
        // is cut down rather than rounded; key G then opens goals at 0%.
        string output = game(prepare(ALL_KILLS.Replace("\"Rat\":10", "\"Rat\":9") + ",\"Dragon\":1", "", "", 1),
            "key J; frames 20; show; key G; frames 20; show");
        // 11 of 12 complete, the Rat at 90% adds nothing
        Assert.Contains("imgNamebar/text: \"Hunting Journal - 91%\"", show(output, 0));
        Assert.DoesNotContain("SetAchievement", output);
        Assert.Contains("imgNamebar/text: \"Goals - 0%\"", show(output, 1));

        // The training dummy is not in the journal, so no kill of it is needed
        output = game(prepare(ALL_KILLS + ",\"Dragon\":1", "", "", 1), "key J; frames 20; show");
        // With every entry complete the 100% is wrapped in a gold color tag.
        Assert.Contains("imgNamebar/text: \"Hunting Journal - <color=#FFD700>100%</color>\"", show(output, 0));
    }

    [Fact]
    public void goal_CompleteJournal_ProcessedOnceAndKept()
    {
        string dir = prepare(ALL_KILLS + ",\"Dragon\":1", "", "", 1);
        // Key J opens, closes and reopens the journal, yet ACH_00 is set once; one goal of three
        // shows as 33%, and config.json stores the first achievement flag as true.
        string output = game(dir, "key J; frames 20; key J; frames 5; key J; frames 20; key G; frames 20; show");
        Assert.Single(Regex.Matches(output, "SetAchievement ACH_00"));
        Assert.DoesNotContain("ACH_01", output);
        string goals = show(output, 0);
        Assert.Contains("imgNamebar/text: \"Goals - 33%\"", goals);
        Assert.Contains("entry0/complete: [complete]", goals);
        Assert.DoesNotContain("entry1/complete", goals);
        Assert.Matches("\"mAchievements\": \\[\\s*true,\\s*false,\\s*false", File.ReadAllText(Path.Combine(dir, "config.json")));

        // The next run keeps it without unlocking it again
        output = game(dir, "key J; frames 20; key G; frames 20; show");
        Assert.DoesNotContain("SetAchievement", output);
        Assert.Contains("entry0/complete: [complete]", show(output, 0));
    }

    [Fact]
    public void recipe_LockedOfferedToUnlock_ClickSetsCraftingResult()
    {
        // Key C opens crafting, whose recipe button opens the journal titled Choose Recipe; Bread,
        // found in the save, shows complete.
        string output = game(prepare("", "", "\"Bread\"", 4),
            "key C; frames 20; click crafting/buttonChooseRecipe; frames 20; show; click journal/container/entry4/mainBox; frames 20; show");
        string journal = show(output, 0);
        Assert.Contains("imgNamebar/text: \"Choose Recipe\"", journal);
        Assert.Contains("entry3/name: \"Bread\"", journal);
        Assert.Contains("entry3/complete: [complete]", journal);
        // Level 3 lock met by the level 4 character: unlocked on sync; level 5 lock stays hidden
        Assert.Contains("entry4/name: \"Healing Brew\"", journal);
        Assert.Contains("entry1/name: \"???\"", journal);

        string after = show(output, 1);
        Assert.DoesNotContain("journal/", after);
        // Clicking entry4's main box closes the journal and puts the Health Potion sprite in the
        // crafting result slot.
        Assert.Contains("crafting/resultSlot/sprite: [Health Potion]", after);
    }
}
