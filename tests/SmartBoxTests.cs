using System.IO;
using UnityEngine;
using Xunit;

public class SmartBoxTests
{
    //Slot 0 holds an Iron Sword, slot 1 three Health Potions, slot 2 a Leather Cap; a Wooden Sword is worn.
    static string game(string linesIn)
    {
        string dir = cHostRun.newDataFolder();
        // Marking the news as shown lets the run skip the message/buttonOK click the menu tests
        // need.
        File.WriteAllText(Path.Combine(dir, "config.json"), "{\"mHasShownNews_1\":true}");
        File.WriteAllText(Path.Combine(dir, "gameSave_0.json"), "{\"mPlayerData\":{\"mName\":\"Ada\",\"mLevel\":1,\"mInventory\":[" +
            "{\"mItemData\":\"Iron Sword\",\"mCount\":1},{\"mItemData\":\"Health Potion\",\"mCount\":3},{\"mItemData\":\"Leather Cap\",\"mCount\":1}]," +
            "\"mEquipment\":[{\"mItemData\":\"Wooden Sword\",\"mCount\":1},null,null,null]}}");
        string output = cHostRun.run(dir, "frames 10; key Space; frames 20; click mainMenu/buttonSlot0; frames 10; " +
            "click mainMenu/enterGame; frames 60; key I; frames 10; " + linesIn);
        Assert.DoesNotContain("STDERR", output);
        return output;
    }

    static string show(string outputIn, int indexIn)
    {
        // Piece 0 is output before any show, hence the +1: show 0 is the first block.
        return outputIn.Split("--- show ---")[indexIn + 1];
    }

    [Fact]
    public void smartBox_MouseOnItemWithAnotherEquipped_ShowsItAndTheEquippedOne()
    {
        // Hovering the Iron Sword while the Wooden Sword is worn must show the main box and a
        // comparison box whose text starts with "Equipped".
        string s = show(game("mouse inventory/slots/slot0; frames 3; show"), 0);
        Assert.Contains("smartBoxMain/title: \"Iron Sword\"", s);
        Assert.Contains("smartBoxMain/text: \"Weapon\\nValue: 60\"", s);
        Assert.Contains("smartBoxMain/buttonUse/text: \"Equip\"", s);
        Assert.Contains("smartBoxComparison/title: \"Wooden Sword\"", s);
        Assert.Contains("smartBoxComparison/text: \"Equipped\\nWeapon\\nValue: 10\"", s);
    }

    [Fact]
    public void hiding_NothingUnderMouseNothingEquippedOrTriggerHeld_HidesBoxes()
    {
        // Six shows follow. Show 0 has the mouse moved off the slot and show 1 hovers the Leather
        // Cap. Show 2 plugs in the pad and moves once, and show 3 moves again. Show 4 holds axis 3
        // at 1, and show 5 releases it and holds axis 6 at 1.
        string output = game("mouse inventory/slots/slot0; frames 3; mouse speedrun; frames 3; show; " +
            "mouse inventory/slots/slot2; frames 3; show; " +
            "pad 1 on; frames 2; pad 1 button 0; frames 2; pad 1 axis 7 -1; frames 2; pad 1 axis 7 0; frames 3; show; " +
            "pad 1 axis 7 -1; frames 2; pad 1 axis 7 0; frames 3; show; " +
            "pad 1 axis 3 1; frames 3; show; pad 1 axis 3 0; pad 1 axis 6 1; frames 3; show");
        Assert.DoesNotContain("smartBox", show(output, 0));

        // A helmet with no helmet worn: no comparison
        Assert.Contains("smartBoxMain/title: \"Leather Cap\"", show(output, 1));
        Assert.DoesNotContain("smartBoxComparison", show(output, 1));

        // The joypad comes in on the equipment, then goes left to the first bag slot; L2 or R2 held hides the box
        Assert.Contains("smartBoxMain/text: \"Equipped\\nWeapon\\nValue: 10\"", show(output, 2));
        Assert.Contains("smartBoxMain/title: \"Iron Sword\"", show(output, 3));
        Assert.Contains("smartBoxComparison/title: \"Wooden Sword\"", show(output, 3));
        Assert.DoesNotContain("smartBox", show(output, 4));
        Assert.DoesNotContain("smartBox", show(output, 5));
    }

    [Fact]
    public void useButton_EquipsOrUsesUp_InventoryShowsTheChange()
    {
        // The first Use equips the Iron Sword. The mouse then leaves and returns to slot 0, now
        // the potions, and the second Use consumes one.
        string output = game("mouse inventory/slots/slot0; frames 3; mouse smartBoxMain/buttonUse; frames 3; click smartBoxMain/buttonUse; frames 3; show; " +
            "mouse speedrun; frames 3; mouse inventory/slots/slot0; frames 3; mouse smartBoxMain/buttonUse; frames 3; click smartBoxMain/buttonUse; frames 3; show");
        string equipped = show(output, 0);
        Assert.Contains("equipment/slots/slot0/sprite: [Iron Sword]", equipped);
        Assert.Contains("inventory/slots/slot0/sprite: [Health Potion]", equipped);
        // The previously worn Wooden Sword lands in bag slot 2 while the potions move up to slot
        // 0.
        Assert.Contains("inventory/slots/slot2/sprite: [Wooden Sword]", equipped);
        // With the equipment line removed, no Iron Sword sprite may remain, so the sword left the
        // bag.
        Assert.DoesNotContain("[Iron Sword]", equipped.Replace("equipment/slots/slot0/sprite: [Iron Sword]", ""));

        string used = show(output, 1);
        Assert.Contains("inventory/slots/slot0/text: \"2\"", used);
        // Three potions become 2, and the box shows value 20 for that amount.
        Assert.Contains("smartBoxMain/text: \"Amount: 2\\nValue: 20\"", used);
        Assert.Contains("smartBoxMain/buttonUse/text: \"Use\"", used);
    }

    //Unit level: the host prints no positions.
    [Fact]
    public void position_BesideButtonNearScreenEdges_StaysOnScreen()
    {
        cWindow hover = new GameObject("hoverWindow").AddComponent<cWindow>();
        Transform slot = new GameObject("slot").transform;
        slot.SetParent(hover.transform);
        ((RectTransform)slot).sizeDelta = new Vector2(64, 64);
        // The hover window gets one 64x64 slot registered as a button, and the box below gets a
        // 320x200 backdrop.
        hover.button_CreateFromUIImageTransform(slot);

        cWindow box = new GameObject("box").AddComponent<cWindow>();
        Transform backdrop = new GameObject("backdrop").transform;
        backdrop.SetParent(box.transform);
        ((RectTransform)backdrop).sizeDelta = new Vector2(320, 200);
        box.backdrop_Create(backdrop);

        // Right of the button, clear of it
        slot.localPosition = new Vector3(300, 540, 0);
        box.windowPosition_MoveTo_EnsureBetween_LeftAndRight(new Vector2(300, 540), hover, true, 0f, 205f);
        // x = 300 + 32 (half the slot) + 160 (half the box) = 492, and y = 540 + 100 (half the
        // box's height) = 640.
        Assert.Equal(300 + 32 + 160, box.transform.position.x);
        Assert.Equal(640, box.transform.position.y);

        // At the right edge it goes to the left of the button; at the bottom it is lifted to fit
        slot.localPosition = new Vector3(1900, 20, 0);
        box.windowPosition_MoveTo_EnsureBetween_LeftAndRight(new Vector2(1900, 20), hover, true, 0f, 205f);
        // Here x = 1900 - 32 - 160 = 1708. A y of 20 + 100 = 120 would sit too low, so it is
        // raised to 205, the last argument.
        Assert.Equal(1900 - 32 - 160, box.transform.position.x);
        Assert.Equal(205, box.transform.position.y);

        // At the top it is lowered to leave room for the box above it
        slot.localPosition = new Vector3(300, 1070, 0);
        box.windowPosition_MoveTo_EnsureBetween_LeftAndRight(new Vector2(300, 1070), hover, true, 150f, 205f);
        // A y of 1070 + 100 would pass the top, so it is capped at 1080 less the fourth argument,
        // 150, giving 930.
        Assert.Equal(1080 - 150, box.transform.position.y);
    }
}
