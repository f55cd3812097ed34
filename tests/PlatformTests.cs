/*
 * Mixes runs of the host process, with the platform chosen by "--platform", and in-process checks
 * that change static state of the platform and achievement classes and restore it in finally. The
 * process runs check the item journal achievement, the Galaxy widget and its game-scene object,
 * and the journal's page-key sprites after a gamepad preset. The unit tests check achievement ids
 * and switching between the two key-sprite sets.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class PlatformTests
{
    /// <summary>
    /// The ten names are written as found items, and the test expects them to bring the item
    /// journal to 100%.
    /// </summary>
    const string ITEMS = "\"Wooden Sword\",\"Iron Sword\",\"Leather Armour\",\"Chain Mail\",\"Leather Cap\",\"Silver Ring\",\"Health Potion\",\"Bread\",\"Iron Ore\",\"Power Gem\"";
    /// <summary>
    /// Unlike CREATE_ADA, this never types a name: it enters an existing slot 0 save and waits 60
    /// frames in the game.
    /// </summary>
    const string ENTER_SLOT0 = "frames 10; key Space; frames 20; click message/buttonOK; frames 5; click mainMenu/buttonSlot0; frames 10; click mainMenu/enterGame; frames 60";

    [Fact]
    public void journalGoal_ItemJournalComplete_ReachesGalaxyRecordOnce()
    {
        string dir = cHostRun.newDataFolder();
        File.WriteAllText(Path.Combine(dir, "gameSave_0.json"), "{\"mPlayerData\":{\"mName\":\"Ada\",\"mLevel\":1,\"mAttribute_Total\":[0,0,0,0,0,0,0,0]," +
            "\"mInventory\":[],\"mEquipment\":[null,null,null,null],\"mKills\":{},\"mFishCaught\":{},\"mItemsFound\":[" + ITEMS + "],\"mRecipesUnlocked\":[]}}");
        // Opens the journal with K, closes it with Escape and opens it again, so a second display
        // must not record the achievement again.
        string output = cHostRun.run(dir, ENTER_SLOT0 + "; key K; frames 10; show; key Escape; frames 5; key K; frames 5");
        Assert.Contains("Item Journal - <color=#FFD700>100%</color>", cHostRun.lastShow(output));
        Assert.Contains("GOG request unlock achievement id=2 (Complete the Item Journal)", output);
        // Single needs exactly one match, and the trailing newline stops a longer id from also
        // matching.
        Assert.Single(Regex.Matches(output, "Galaxy SetAchievement ACH_02\n"));
        // config.json must hold three achievement flags with only index 2 set, matching id 2
        // above.
        Assert.Matches("\"mAchievements\": \\[\\s*false,\\s*false,\\s*true\\s*\\]", File.ReadAllText(Path.Combine(dir, "config.json")));
        Assert.DoesNotContain("STDERR", output);
    }

    [Fact]
    public void start_PCCreatesGOGKeptInGame_ConsoleDoesNot()
    {
        // CREATE_ADA gets an extra show after the first 20 frames so the menu's widget text is
        // captured. After entering the game, hovering the object named GOG must find it, and the
        // last show must hold no menu lines.
        string lines = cHostRun.CREATE_ADA.Replace("frames 20; ", "frames 20; show; ") + "; click mainMenu/enterGame; frames 60; mouse GOG; show";
        string output = cHostRun.run(cHostRun.newDataFolder(), lines, "--platform", "WindowsPlayer");
        Assert.Contains("mainMenu/gogWidget/text: \"GOG Galaxy: <color=#FF4040>Not connected</color>\"", output);
        Assert.DoesNotContain("mainMenu/", cHostRun.lastShow(output));
        Assert.DoesNotContain("not found: GOG", output);
        Assert.DoesNotContain("STDERR", output);

        // On the console platform the same hover reports the object as not found.
        output = cHostRun.run(cHostRun.newDataFolder(), "frames 10; mouse GOG", "--platform", "PS4");
        Assert.Contains("not found: GOG", output);
    }

    [Fact]
    public void journal_PS4Preset_PageKeysShowPS4Set()
    {
        // Plugs in pad 1 and opens the journal with J for the first show. It then opens options
        // with O, the gamepad remap screen, and the console preset for the second show.
        string output = cHostRun.run(cHostRun.newDataFolder(), cHostRun.CREATE_ADA + "; click mainMenu/enterGame; frames 60; pad 1 on; frames 5; key J; frames 10; show; " +
            "key O; frames 10; click options/buttonGamepadRemap; frames 60; click gamepadRemap/presets/buttonPresetPS4; frames 10; show");
        // Everything before the last marker, which includes the first show's block with the
        // default page-key icons.
        string before = output.Substring(0, output.LastIndexOf("--- show ---"));
        Assert.Contains("journal/keyPageL: [buttonIcon_XboxOne_LB]", before);
        Assert.Contains("journal/keyPageR: [buttonIcon_XboxOne_RB]", before);
        string show = cHostRun.lastShow(output);
        Assert.Contains("journal/keyPageL: [buttonIcon_PS4_L1_Shadow]", show);
        Assert.Contains("journal/keyPageR: [buttonIcon_PS4_R1_Shadow]", show);
        Assert.DoesNotContain("STDERR", output);
    }

    [Fact]
    public void achievement_Unlock_NothingBeforeCreate_PadsIndexToTwoDigits()
    {
        // The recorded ids are a shared static list, so it is cleared both before and in finally
        // to keep other tests from seeing entries.
        var record = GalaxyManager.Instance.StatsAndAchievements.mAchievementsSet;
        record.Clear();
        cAchievementData a0 = new cAchievementData(0, "a0");
        cAchievementData a12 = new cAchievementData(12, "a12");
        try
        {
            // No platform instance exists yet, so processing the achievement records nothing.
            DBAchievement.processAchievement(a0, false);
            Assert.Empty(record);

            cGOG.create();
            // cGOG.create must set both static references to the same object.
            Assert.Same(cGOG.mSpecificClassInstance, cPlatform.mInstance);
            cAchievementData a0Again = new cAchievementData(0, "a0");
            DBAchievement.processAchievement(a0Again, false);
            DBAchievement.processAchievement(a12, false);
            DBAchievement.processAchievement(a12, false);
            // The ids are padded to two digits, so index 0 gives "ACH_00" and 12 gives "ACH_12".
            // Processing a12 twice still yields one entry, and a fresh data object for index 0 is
            // recorded.
            Assert.Equal(new[] { "ACH_00", "ACH_12" }, record.ToArray());
        }
        finally
        {
            // Destroys the created object and clears both statics so later tests start with no
            // platform.
            if (cGOG.mSpecificClassInstance != null) Object.Destroy(cGOG.mSpecificClassInstance.gameObject);
            cGOG.mSpecificClassInstance = null;
            cPlatform.mInstance = null;
            record.Clear();
        }
    }

    [Fact]
    public void setKeySprites_PCXbox_SwitchesSetsFromOneAtlas()
    {
        // Captures every public static Sprite field by reflection, so finally can put each one
        // back.
        FieldInfo[] fields = typeof(cPlatform).GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(Sprite)).ToArray();
        object[] saved = fields.Select(f => f.GetValue(null)).ToArray();
        var savedAtlas = cGameSettings.mSpriteAtlas_KeySprites;
        try
        {
            cGameSettings.mSpriteAtlas_KeySprites = null;
            // With the atlas cleared, true must load the PC atlas and select the console icon set.
            cPlatform.setKeySprites_PCXbox(true);
            var atlas = cGameSettings.mSpriteAtlas_KeySprites;
            Assert.Equal("keySpriteButtons_PCMobile", atlas.name);
            Assert.Equal("buttonIcon_PS4_L1_Shadow", cPlatform.mSprite_Button_L1.name);
            Assert.Equal("buttonIcon_PS4_R1_Shadow", cPlatform.mSprite_Button_R1.name);
            Assert.Equal("buttonIcon_PS4_Circle_Shadow", cPlatform.mSprite_ButtonDefined_Inventory.name);

            cPlatform.setKeySprites_PCXbox(false);
            // The second call must reuse the same atlas object and only switch the sprites to the
            // other set.
            Assert.Same(atlas, cGameSettings.mSpriteAtlas_KeySprites);
            Assert.Equal("buttonIcon_XboxOne_LB", cPlatform.mSprite_Button_L1.name);
            Assert.Equal("buttonIcon_XboxOne_RB", cPlatform.mSprite_Button_R1.name);
            Assert.Equal("buttonIcon_XboxOne_B", cPlatform.mSprite_ButtonDefined_Inventory.name);
            Assert.Equal("buttonIcon_XboxOne_A", cPlatform.mSprite_ButtonDefined_Use.name);
        }
        finally
        {
            for (int i = 0; i < fields.Length; i++) fields[i].SetValue(null, saved[i]);
            cGameSettings.mSpriteAtlas_KeySprites = savedAtlas;
        }
    }
}
