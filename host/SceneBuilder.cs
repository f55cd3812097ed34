// The host's scenes, built in code as the Unity player would load them from the scene files: the
// objects and their names, sizes and positions, the components, and the references the scenes set
// on the windows' serialized fields. The windows find their other children by name.
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Spine.Unity;

public static class cHostScenes
{
    /// <summary>
    /// Reached both at startup and through SceneManager.sceneBuilder; any other scene name throws
    /// ArgumentException.
    /// </summary>
    public static void build(string sceneNameIn)
    {
        if (sceneNameIn == "MainMenu") build_MainMenu();
        else if (sceneNameIn == "Game") build_Game();
        else throw new ArgumentException("no scene named " + sceneNameIn);
    }

    static void build_MainMenu()
    {
        // Each scene gets its own "start" object with a new cMain, because a scene is rebuilt from
        // nothing when it is loaded.
        root("start").gameObject.AddComponent<cMain>();
        root("title").gameObject.AddComponent<SkeletonGraphic>();
        mainMenu_Create();
        shared_Create();
    }

    static void build_Game()
    {
        root("start").gameObject.AddComponent<cMain>();
        speedRun_Create();
        journal_Create();
        cWindow_SmartBoxModular_Main main = smartBox_Create<cWindow_SmartBoxModular_Main>("smartBoxMain");
        // The only window reference across windows that this builder sets: the main smart box is
        // linked to the comparison box.
        main.mLinkedComparisonWindow = smartBox_Create<cWindow_SmartBoxModular_Comparison>("smartBoxComparison");
        inventory_Create();
        equipment_Create();
        crafting_Create();
        // The shared windows come last in both scenes.
        shared_Create();
    }

    //Windows that both scenes hold
    static void shared_Create()
    {
        message_Create();
        options_Create();
        // The keyboard remap window gets only its backdrop, with no named children.
        window<cWindow_KeyboardRemap>("keyboardRemap", 800, 600);
        gamepadRemap_Create();
        superMessage_Create();
    }

    //Helpers

    static Transform root(string nameIn)
    {
        return new GameObject(nameIn).transform;
    }

    static Transform child(Transform parentIn, string nameIn, float x, float y, float w, float h)
    {
        Transform t = new GameObject(nameIn).transform;
        // The parent is set before the position, so x and y are local to the parent; a child at
        // (0, 0) sits at its parent's centre.
        t.SetParent(parentIn);
        t.localPosition = new Vector3(x, y, 0f);
        ((RectTransform)t).sizeDelta = new Vector2(w, h);
        return t;
    }

    static TextMeshProUGUI text(Transform parentIn, string nameIn, string textIn, float x, float y)
    {
        // Every text gets the same 300 by 40 box; only its position varies.
        TextMeshProUGUI t = child(parentIn, nameIn, x, y, 300, 40).gameObject.AddComponent<TextMeshProUGUI>();
        t.text = textIn;
        return t;
    }

    static Image image(Transform parentIn, string nameIn, string spriteNameIn, float x, float y, float w, float h)
    {
        Image img = child(parentIn, nameIn, x, y, w, h).gameObject.AddComponent<Image>();
        // A null name leaves the Image without a sprite, which show then skips.
        if (spriteNameIn != null)
        {
            img.sprite = new Sprite();
            img.sprite.name = spriteNameIn;
        }
        return img;
    }

    //A button object with its label in a child "text"
    static Transform button(Transform parentIn, string nameIn, string labelIn, float x, float y, float w = 160, float h = 40)
    {
        Transform t = child(parentIn, nameIn, x, y, w, h);
        // The label is a child named "text" at the button's centre, so it prints as, for example,
        // "mainMenu/options/text".
        text(t, "text", labelIn, 0, 0);
        return t;
    }

    //A root object holding the window component, with its backdrop as first child
    static T window<T>(string nameIn, float backdropW, float backdropH, float backdropX = 0, float backdropY = 0) where T : cWindow
    {
        Transform t = root(nameIn);
        child(t, "backdrop", backdropX, backdropY, backdropW, backdropH);
        // The window component goes on the root, and callers reach the layout through w.transform.
        return t.gameObject.AddComponent<T>();
    }

    //Scene MainMenu (placed from the top centre of the screen)

    static void mainMenu_Create()
    {
        // The 1920 by 1080 backdrop is centred 540 below the root, so it fills the screen
        // downwards from the root at the top centre.
        cWindow_MainMenu_GameSaveSlots w = window<cWindow_MainMenu_GameSaveSlots>("mainMenu", 1920, 1080, 0, -540);
        Transform t = w.transform;
        for (int i = 0; i < cGameSaveManager.GAMESAVE_TOTAL; i++)
        {
            // Slot i sits at y = -250 - 110 * i, so slot 0 is at -250 and slot 1 at -360.
            Transform slot = child(t, "buttonSlot" + i, -500, -250 - 110 * i, 300, 90);
            // The CanvasGroup on each slot's "sub" image lets its alpha fade the image, and show
            // reports that alpha.
            image(slot, "sub", "slotFocus", 0, 0, 320, 100).gameObject.AddComponent<CanvasGroup>();
            text(slot, "text", "", 0, 0);
        }
        // This object has no children and no components.
        child(t, "buttonSlot_Centre", -500, -415, 300, 90);
        button(t, "options", "Options", 500, -250);
        button(t, "back", "Back", 500, -320);
        button(t, "enterGame", "Enter Game", 500, -390);
        button(t, "SteamRemotePlay", "Steam Remote Play", 500, -460);
        button(t, "deleteSave", "Delete", 500, -530);
        button(t, "exitGame", "Exit", 500, -600);
        text(t, "appVersion", "", 0, -1000);

        Transform pc = child(t, "playerCreation", 0, 0, 300, 600);
        string[] pcNames = { "name", "hairType", "hairColor", "voice", "skinColor", "modeHard", "modePermaDeath", "modeSpeedRun", "modeRogueLike" };
        for (int i = 0; i < pcNames.Length; i++)
        {
            // Buttons are spaced 55 apart, from "name" at -250 down to "modeRogueLike", the ninth,
            // at -690; their labels start empty.
            button(pc, pcNames[i], "", 0, -250 - 55 * i, 240, 40);
        }
        // The module is added only after all its named buttons exist below it.
        w.mPlayerCreationModule = pc.gameObject.AddComponent<cGUIModule_PlayerCreation>();

        // The GOG widget is only in the PC build's scene
        if (cUtil.isPC())
        {
            Transform gog = child(t, "gogWidget", 0, -800, 300, 40);
            text(gog, "text", "", 0, 0);
            w.mGoGWidget = gog.gameObject.AddComponent<cGUIModule_GOGGalaxy>();
        }
    }

    //Scene Game

    static void speedRun_Create()
    {
        Transform t = root("speedrun");
        TextMeshProUGUI txt = text(t, "text", "", -150, -50);
        // The window gets its text through mText rather than by a child name.
        t.gameObject.AddComponent<cWindow_SpeedRunWindow>().mText = txt;
    }

    //Placed from the left edge of the screen
    static void journal_Create()
    {
        // The backdrop is centred at x = 450 with width 900, so it spans from the root at the left
        // edge to x = 900.
        cWindow_Journal w = window<cWindow_Journal>("journal", 900, 700, 450, 0);
        Transform t = w.transform;
        button(t, "buttonClose", "Close", 820, 300, 100, 40);
        text(child(t, "imgNamebar", 450, 300, 400, 50), "text", "", 0, 0);
        Transform container = child(t, "container", 450, 0, 860, 480);
        for (int i = 0; i < 10; i++)
        {
            // Two columns and five rows: i % 2 picks x = -210 or 210, and i / 2 the row; entry 3
            // sits at (210, 110).
            Transform e = child(container, "entry" + i, -210 + 420 * (i % 2), 200 - 90 * (i / 2), 400, 80);
            child(e, "mainBox", 0, 0, 400, 80);
            // The progress bar is the child "bar" inside "barMask", not the mask itself.
            child(child(e, "barMask", 40, -25, 200, 10), "bar", 0, 0, 200, 10).gameObject.AddComponent<cGUIProgressBar>();
            image(e, "sprite", "journalSlot", -160, 0, 64, 64);
            text(e, "name", "", 40, 15);
            text(e, "progressValue", "", 150, -25);
            image(e, "complete", "complete", 170, 15, 32, 32);
        }
        // The fader sits on the container, so fading it covers all ten entries at once.
        w.mCanvasFaderOnPageTurn = container.gameObject.AddComponent<cGUIModule_CanvasGroupFader>();
        // The page key images start with no sprite, so show lists them only once a sprite is
        // assigned.
        w.mKeySprite_PageL = image(t, "keyPageL", null, 250, -300, 40, 40);
        button(t, "pagePrev", "<", 330, -300, 80, 40);
        text(t, "pageText", "", 450, -300);
        button(t, "pageNext", ">", 570, -300, 80, 40);
        w.mKeySprite_PageR = image(t, "keyPageR", null, 650, -300, 40, 40);
    }

    //Both boxes hang from their top edge
    static T smartBox_Create<T>(string nameIn) where T : cWindow_SmartBoxModular
    {
        // The backdrop is centred 100 below the root with height 200, so the box hangs from y = 0
        // to -200, where "frameBottom" lies.
        T w = window<T>(nameIn, 320, 200, 0, -100);
        Transform t = w.transform;
        child(t, "frameBottom", 0, -200, 320, 10);
        text(t, "title", "", 0, -8);
        text(t, "text", "", 0, -56);
        button(t, "buttonUse", "Use", 0, -150);
        return w;
    }

    static void invSlot(Transform parentIn, string nameIn, float x, float y)
    {
        Transform s = child(parentIn, nameIn, x, y, 64, 64);
        // The slot's image has no sprite, and the count text is offset to the lower right at (20,
        // -20).
        image(s, "sprite", null, 0, 0, 56, 56);
        text(s, "text", "", 20, -20);
    }

    //Inventory and crafting are placed from the right edge of the screen, equipment from three quarters
    static void inventory_Create()
    {
        Transform t = window<cWindow_Inventory>("inventory", 440, 400, -260, 0).transform;
        text(t, "title", "Inventory", -260, 170);
        Transform slots = child(t, "slots", -260, -20, 320, 240);
        for (int i = 0; i < 12; i++)
        {
            // Four columns at x = -120, -40, 40 and 120, and three rows at y = 80, 0 and -80; slot
            // 5 is at (-40, 0) within "slots".
            invSlot(slots, "slot" + i, -120 + 80 * (i % 4), 80 - 80 * (i / 4));
        }
    }

    static void equipment_Create()
    {
        Transform t = window<cWindow_Equipment>("equipment", 240, 400, -100, 0).transform;
        text(t, "title", "Equipment", -100, 170);
        Transform slots = child(t, "slots", -100, 0, 64, 300);
        for (int i = 0; i < cItemData.EQUIPSLOT_TOTAL; i++)
        {
            // One slot per equip slot, 70 apart from y = 105: slot 0 at 105 and slot 1 at 35.
            invSlot(slots, "slot" + i, 0, 105 - 70 * i);
        }
    }

    static void crafting_Create()
    {
        Transform t = window<cWindow_Crafting>("crafting", 440, 400, -260, 0).transform;
        text(t, "title", "Crafting", -260, 170);
        button(t, "buttonChooseRecipe", "Choose Recipe", -260, 80, 200, 40);
        invSlot(t, "resultSlot", -260, 0);
        button(t, "buttonClose", "Close", -260, -100);
    }

    //Both scenes (placed from the centre of the screen)

    static void message_Create()
    {
        Transform t = window<cWindow_Message>("message", 700, 400).transform;
        text(t, "title", "", 0, 150);
        text(t, "text", "", 0, 50);
        // OK is centred, and Yes and No sit 200 to either side at the same height.
        button(t, "buttonOK", "OK", 0, -120);
        button(t, "buttonYes", "Yes", -200, -120);
        button(t, "buttonNo", "No", 200, -120);
    }

    static void options_Create()
    {
        Transform t = window<cWindow_Options>("options", 500, 400).transform;
        text(t, "title", "Options", 0, 150);
        button(t, "buttonGamepadRemap", "Gamepad Remap", 0, 40, 240, 40);
        button(t, "buttonClose", "Close", 0, -60);
    }

    static void gamepadRemap_Create()
    {
        cWindow_GamepadRemap w = window<cWindow_GamepadRemap>("gamepadRemap", 1000, 700);
        Transform t = w.transform;
        w.mT_Button_Skip = button(t, "buttonSkip", "Skip", -120, -250);
        w.mT_Button_Close = button(t, "buttonClose", "Close", 120, -250);
        Transform presets = child(t, "presets", 0, -150, 400, 40);
        w.mGameObject_Presets = presets.gameObject;
        w.mT_Button_Preset_PS4 = button(presets, "buttonPresetPS4", "PS4", -120, 0);
        w.mT_Button_Preset_XboxOne = button(presets, "buttonPresetXboxOne", "Xbox One", 120, 0);
        w.mTextMain = text(t, "text", "", 0, 280);
        // The main text carries its own fader.
        w.mTextMain_CanvasFader = w.mTextMain.gameObject.AddComponent<cGUIModule_CanvasGroupFader>();

        int n = 0;
        // The counter n is captured by the lambda, so each call takes the next grid cell in call
        // order; reordering the calls moves the images.
        Func<string, Image> highlight = (string nameIn) =>
        {
            int i = n++;
            // Six per row: x = -375 + 150 * (i % 6) and y = 150 - 100 * (i / 6), so "Start", the
            // fifth, is at (225, 150), and the 18 calls fill three rows. Each sprite is named
            // after its image, for example [highlightA].
            return image(t, "highlight" + nameIn, "highlight" + nameIn, -375 + 150 * (i % 6), 150 - 100 * (i / 6), 48, 48);
        };
        w.mHighlight_A = highlight("A");
        w.mHighlight_B = highlight("B");
        w.mHighlight_X = highlight("X");
        w.mHighlight_Y = highlight("Y");
        w.mHighlight_Start = highlight("Start");
        w.mHighlight_Select = highlight("Select");
        w.mHighlight_L1 = highlight("L1");
        w.mHighlight_L2 = highlight("L2");
        w.mHighlight_R1 = highlight("R1");
        w.mHighlight_R2 = highlight("R2");
        w.mHighlight_DPadU = highlight("DPadU");
        w.mHighlight_DPadD = highlight("DPadD");
        w.mHighlight_DPadL = highlight("DPadL");
        w.mHighlight_DPadR = highlight("DPadR");
        w.mHighlight_StickL_H = highlight("StickLH");
        w.mHighlight_StickL_V = highlight("StickLV");
        w.mHighlight_StickR_H = highlight("StickRH");
        w.mHighlight_StickR_V = highlight("StickRV");
    }

    static void superMessage_Create()
    {
        cWindow_SuperMessage w = window<cWindow_SuperMessage>("superMessage", 700, 300);
        // The text is handed to the window as mTextMain.
        w.mTextMain = text(w.transform, "text", "", 0, 0);
    }
}
