using UnityEngine;

/// <summary>
/// The start, placed in each scene: the first time it sets up the game; in each scene it collects
/// the scene's windows; each frame it runs the managers in order.
/// </summary>
public class cMain : MonoBehaviour
{
    public static bool mHasInitFirstTime = false;

    cWindow_MainMenu_GameSaveSlots mMainMenu;
    bool mIsFirstUpdate = true;

    void Awake()
    {
        if (!mHasInitFirstTime)
        {
            mHasInitFirstTime = true;
            init_FirstTime();
        }

        // This scene's windows
        cPlayer mainPlayer = cPlayer.getMainPlayer();
        cWindow[] windows = FindObjectsOfType<cWindow>();
        cGUIManager.registerSceneWindows(windows);
        mainPlayer.mPlayerWindow = new cPlayerWindow(mainPlayer);
        mainPlayer.mPlayerWindow.collectSceneWindows();
        for (int i = 0; i < windows.Length; i++)
        {
            windows[i].setPlayer(mainPlayer);
        }

        mMainMenu = FindObjectOfType<cWindow_MainMenu_GameSaveSlots>();
        if (mMainMenu == null)
        {
            // Scene Game
            mainPlayer.mCurrentlyControllingEntity = cGameSaveManager.playerEntity_Get(0);
        }
    }

    void init_FirstTime()
    {
        DBEntity.init();
        DBItem.init();
        DBRecipe.init();
        DBAchievement.init();
        cFishingGameManager.init();
        cConfigManager.loadConfig();

        cPlayer.staticContainer_Create();
        cJoypadDeviceAssigner.init();
        cPlatform.setKeySprites_PCXbox(false);
        if (cUtil.isPC())
        {
            cGOG.create();
        }
    }

    void Start()
    {
        // The message window is ready by now
        if (mMainMenu == null)
        {
            cWindow_MainMenu_GameSaveSlots.reviewBeg_Request();
            // The lowered review counter is kept for the next session
            cConfigManager.saveConfig();
        }
    }

    void Update()
    {
        if (mIsFirstUpdate)
        {
            mIsFirstUpdate = false;
            if (mMainMenu != null)
            {
                mMainMenu.setActive(true, true);
                mMainMenu.state_Set(cWindow_MainMenu_GameSaveSlots.STATE_PRESS_START);
            }
        }

        cJoypadDeviceAssigner.updateManual();
        for (int i = 0; i < cPlayer.mStaticContainer.Length; i++)
        {
            cPlayer.mStaticContainer[i].mInputManager_Mem.updateManual();
        }
        cGUIManager.updateManual();
        if (mMainMenu != null && !mMainMenu.mIsActive)
        {
            mMainMenu.updateManual2();
        }
        cASyncManager.updateManual();
        cFadeManager.updateManual();
        cGameTimer.updateManual();
        if (cPlatform.mInstance != null)
        {
            cPlatform.mInstance.updateManual();
        }
        cLightManager.updateManual();
        cAudioMusic.updateManual();
    }
}
