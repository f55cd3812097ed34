/*
 * Runs the main menu's save-slot screen as an integer state machine: press start, then load the
 * save headers, choose a slot, then either load it or create a character, then confirm entry and
 * fade into the game, with delete branches along the way. Clicks, joypad joins and the async calls
 * in currentGame_* only change state through state_Set, and updateManual2 does the per-state work
 * every frame. Each new state's one-time setup runs when mState_IsFirstFrameSinceSet is true, and
 * slow save work is handed to cASyncManager and polled until its done or failed state appears. The
 * static instance lets other code ask which phase the menu is in.
 */
using UnityEngine;

// Keeps track of game save slots
// Compatible with lazy system
public class cWindow_MainMenu_GameSaveSlots : cWindow
{
  public const int STATE_UNINITIALISED = 0;
  public const int STATE_PRESS_START = 1;
  public const int STATE_PRESSED_START_WAITINGFORLOADGAMEHEADERS = 2;
  public const int STATE_CHOOSE_GAME_SAVE = 10;
  public const int STATE_CHOSENGAME_WAITINGFORLOAD = 11;
  public const int STATE_CHOSENGAME_WAITINGFORCREATENEW = 12;

  public const int STATE_PLAYERCREATION = 15;

  public const int STATE_ENTER_GAME = 20;
  public const int STATE_FADINGOUT_TO_ENTER_GAME = 21;

  public const int STATE_DELETE_GAME_WAITING = 30;
  public const int STATE_DELETE_GAME_WAITING_CREATENEWAFTER = 31;

  /// <summary>
  /// Holds one of the STATE_* constants; change it only through state_Set so the first-frame flags
  /// are raised.
  /// </summary>
  public int mCurrentState;
  /// <summary>
  /// Raised by state_Set and cleared at the start of updateManual2; while it is still true at the
  /// end of an update, mState_IsFirstFrameSinceSet is kept for one more frame.
  /// </summary>
  public bool mState_HasJustBeenSet;
  /// <summary>
  /// True from a state change until the end of the first updateManual2 that sees the new state. The
  /// per-state entry blocks in updateManual2 run only while it is true, and the join handlers
  /// ignore input while it is set.
  /// </summary>
  public bool mState_IsFirstFrameSinceSet;

  /// <summary>
  /// Also used as the app version label's distance from the right edge of the screen.
  /// </summary>
  public const int BACKBUTTON_OFFSETX = 22;

  /// <summary>
  /// Local position a chosen slot slides to in the enter-game state; it stays at its default if
  /// fullyInit finds no "buttonSlot_Centre" child.
  /// </summary>
  private Vector2 mButton_GameSaveSlotCentre_LocalPos;
  /// <summary>
  /// One button per save slot, indexed the same as the save manager's slots, so slot i's button is
  /// element i.
  /// </summary>
  public cGUIButton_GameSaveSlot[] mButton_GaveSaveSlot;
  public cGUIButton mButton_Options;
  public cGUIButton mButton_Back;
  public cGUIButton mButton_EnterGame;
  public cGUIButton mButton_DeleteSave;
  public cGUIButton mButton_ExitApplication;
  public cGUIButton mButton_SteamRemotePlayHelp;
  public static string URL_STEAMREMOTEPLAYHELP = "www.steamcommunity.com/app/1154850/discussions/0/3076495389972603055/";

  /// <summary>
  /// Set in Awake and cleared in OnDestroy only if it still points at this window, so the static
  /// queries below return false when no instance exists.
  /// </summary>
  public static cWindow_MainMenu_GameSaveSlots mSpecificClassInstance = null;

  public TMPro.TextMeshProUGUI mText_AppVersion;
  public TMPro.TextMeshProUGUI mText_DebugString;

  public cSpineHelper mSpineHelper_Title;
  /// <summary>
  /// Seconds left before the press-start screen accepts input; set to 0.3 on entering that state
  /// and counted down by frame time.
  /// </summary>
  private float mPressStart_DelayBeforeAcceptingNew;
  /// <summary>
  /// Lets the title play its fade-in and reload the save and remap data only on the first visit to
  /// press start; later visits play the looping animation directly.
  /// </summary>
  private bool mIsFirstTimeShowingPressStart = true;

  // Specific windows, no override necessary
  public cGUIModule_PlayerCreation mPlayerCreationModule;
  public cGUIModule_XboxOneProfilePicker mXboxOneProfilePicker;
  public cGUIModule_GooglePlayGames mGooglePlayGamesWidget_;
  public cGUIModule_GOGGalaxy mGoGWidget;

  /// <summary>
  /// Counts down once per Android session in reviewBeg_Request; the message is shown only when the
  /// count drops below 2.
  /// </summary>
  public static int mReviewBeg_TimesLeftToShow = 4;
  public static bool mReviewBeg_HasShownDuringThisSession = false;

  //---------------------------------------------------------------
  void Awake()
  {
    // Stores the starting scale before anything can change it.
    mOriginalLocalScale = transform.localScale;

    mSpecificClassInstance = this;

    mWindowType = WINDOWTYPE_NORMAL;

    // Make sure the debug overlay is deactivated by default, since this is a menu screen
    if (mText_DebugString != null) mText_DebugString.gameObject.SetActive(false);
  }
  //---------------------------------------------------------------
  void Start()
  {
    // Defaults
    gameObject.SetActive(false);
  }
  //---------------------------------------------------------------
  public override void fullyInit()
  {
    // Guards one-time setup, because fullyInit is called from both onActivated and every
    // state_Set.
    if (mHasFullyInit) return;
    mHasFullyInit = true;

    // Defaults
    cGameSaveManager.setCurrentGameSaveIndex_GS(null);

    mPositionAnchorX = 0.5f;
    mPositionAnchorY = 1.0f;
    windowPosition_Set();

    backdrop_Create(transform.Find("backdrop"));

    // Create game save slots
    mButton_GaveSaveSlot = new cGUIButton_GameSaveSlot[cGameSaveManager.GAMESAVE_TOTAL];
    Transform buttonTransform;
    for (int i = 0; i < mButton_GaveSaveSlot.Length; i++)
    {
      buttonTransform = transform.Find("buttonSlot" + i);
      mButton_GaveSaveSlot[i] = button_CreateFromUIImageTransform_AsGameSaveSlot(buttonTransform
                                                                          , i
                                                                          , gameSaveData: null
                                                                          , subButtonTransformIn: buttonTransform.GetChild(0).GetComponent<CanvasGroup>() ? buttonTransform.GetChild(0) : null);
    }
    // get centre position
    buttonTransform = transform.Find("buttonSlot_Centre");
    if (buttonTransform) mButton_GameSaveSlotCentre_LocalPos = buttonTransform.localPosition;

    // Other buttons
    mButton_Options = button_CreateFromUIImageTransform(transform.Find("options"));
    mButton_Back = button_CreateFromUIImageTransform(transform.Find("back"), fontSize: 4);
    mButton_EnterGame = button_CreateFromUIImageTransform(transform.Find("enterGame"), fontSize: 3);
    mButton_SteamRemotePlayHelp = button_CreateFromUIImageTransform(transform.Find("SteamRemotePlay"), fontSize: 3);

    mButton_DeleteSave = button_CreateFromUIImageTransform(transform.Find("deleteSave"), fontSize: 4);
    // mButton_DeleteSave is null-checked here, but joypad_SetupMapping and updateManual2 use it
    // directly, so the "deleteSave" child must exist.
    mButton_DeleteSave?.setText(ref cLanguage.GUI_MAINMENU_DELETE_GAME);

    ////////////////////////////////////////////////////////////////////////////////////
    // Deactivate some buttons temporarily

    buttonTransform = transform.Find("exitGame");
    // The exit button is built hidden and shown only on PC once start has been pressed.
    if (buttonTransform)
    {
      mButton_ExitApplication = button_CreateFromUIImageTransform(buttonTransform);
      mButton_ExitApplication.setActive(false);
    }

    if (mButton_SteamRemotePlayHelp != null)
    {
      if (cUtil.isPC())
      {
        mButton_SteamRemotePlayHelp.setActive(targetIn: false);
      }
      else
      {
        mButton_SteamRemotePlayHelp.setActive(targetIn: false);
      }
    }

    buttonTransform = transform.Find("appVersion");
    if (buttonTransform)
    {
      mText_AppVersion = buttonTransform.GetComponent<TMPro.TextMeshProUGUI>();
    }

    if (mText_AppVersion)
    {
      if (cUtil.isNintendoSwitch())
      {
        mText_AppVersion.text = "";
      }
      else if (cUtil.isXboxOne())
      {
        mText_AppVersion.text = "";
      }
      else if (cUtil.isConsole())
      {
        mText_AppVersion.text = "";
      }
      else
      {
        mText_AppVersion.text = "1.71";
      }
      // Pins the version label in screen coordinates: with a 1920-pixel-wide screen it lands at x
      // = 1920 - 22 = 1898, y = 22.
      mText_AppVersion.transform.position = new Vector2(cUtil.screen_GetW() - BACKBUTTON_OFFSETX, 22);
    }

    ////////////////////////////////////////////////////////////////////////////////////

    // Spine stuff
    mSpineHelper_Title = new cSpineHelper(GameObject.Find("title").GetComponent<Spine.Unity.SkeletonGraphic>(), anim_HandleEvent);

    // Specific widgets
    if (mPlayerCreationModule)
    {
      mPlayerCreationModule.fullyInit(this);
      mPlayerCreationModule.setActive(false, true);
    }
    if (mXboxOneProfilePicker != null)
    {
      mXboxOneProfilePicker.setActive(false, true);
    }
    if (mGooglePlayGamesWidget_ != null)
    {
      mGooglePlayGamesWidget_.fullyInit(this);
      mGooglePlayGamesWidget_.setActive(false, true);
    }
    if (mGoGWidget != null)
    {
      mGoGWidget.fullyInit(this);
      mGoGWidget.setActive(false, true);
    }

    // Setup button sizes
    buttons_RecalcAllPixelSizes();
    joypad_SetupMapping();

    // Setup game saves
    for (int i = 0; i < mButton_GaveSaveSlot.Length; i++)
    {
      // Passing null data marks every slot as empty until real headers are synced later.
      sync_GameSaveToGUIButton(mButton_GaveSaveSlot[i], null, null);
    }
  }
  //---------------------------------------------------------------
  void OnDestroy()
  {
    if (mSpecificClassInstance == this) mSpecificClassInstance = null;
  }
  //---------------------------------------------------------------
  public override void onActivated()
  {
    // Lets the window be shown before anything else has initialised it.
    fullyInit();
  }
  //---------------------------------------------------------------
  public override void onDeactivated()
  {
  }
  //---------------------------------------------------------------
  void animation_SetSaveGameCursor_At(int indexIn)
  {
    // There is no current animator, probably destroyed
    if (mButton_GaveSaveSlot == null) return;

    // the correct one
    if (indexIn >= 0 && indexIn < mButton_GaveSaveSlot.Length)
    {
      mButton_GaveSaveSlot[indexIn].focus_Set(true);
    }

    // The rest
    for (int i = 0; i < mButton_GaveSaveSlot.Length; i++)
    {
      if (i == indexIn) continue;
      mButton_GaveSaveSlot[i].focus_Set(false);
    }
  }
  //---------------------------------------------------------------
  void animation_SetSaveGameCursor_Hidden()
  {
    // There is no current animator, probably destroyed
    if (mButton_GaveSaveSlot == null) return;

    for (int i = 0; i < mButton_GaveSaveSlot.Length; i++)
    {
      mButton_GaveSaveSlot[i].focus_Set(false);
    }
  }
  //---------------------------------------------------------------
  static void anim_HandleEvent(Spine.TrackEntry trackEntry, Spine.Event e)
  {
  }
  //---------------------------------------------------------------
  public void setAllButtons_AlphaChanger(float targetIn, float speedMultIn = 1f)
  {
    cGUIButton b;
    // Buttons
    for (int i = 0; i < mContainer_Buttons.mTotal; i++)
    {
      b = (cGUIButton)mContainer_Buttons.get(i);
      b.alphaChanger_Set(targetIn, speedMultIn);
    }
  }
  //---------------------------------------------------------------
  public static bool isOnPressStart_AndReadyToRecieveClicks()
  {
    if (mSpecificClassInstance == null) return false;
    if (cFadeManager.isCurrentlyFadingToBlack()) return false;
    if (cFadeManager.isCurrentlyFadingFromBlack_AndKindaVeryDarkStill()) return false;
    if (mSpecificClassInstance.mCurrentState == STATE_PRESS_START
      && !mSpecificClassInstance.mState_IsFirstFrameSinceSet
      && mSpecificClassInstance.mPressStart_DelayBeforeAcceptingNew <= 0f)
      return true;
    return false;
  }
  //---------------------------------------------------------------
  public static bool isBeyondPressStart_AndCurrentlyRequireAnInputMethod()
  {
    if (mSpecificClassInstance == null) return false;
    if (cFadeManager.isCurrentlyFadingToBlack()) return false;

    if (mSpecificClassInstance.mCurrentState == STATE_CHOOSE_GAME_SAVE ||
        mSpecificClassInstance.mCurrentState == STATE_PLAYERCREATION ||
        mSpecificClassInstance.mCurrentState == STATE_ENTER_GAME)
      return true;
    return false;
  }
  //---------------------------------------------------------------
  public static bool isBeyondPressStart()
  {
    if (mSpecificClassInstance == null) return false;
    if (cFadeManager.isCurrentlyFadingToBlack()) return false;

    if (mSpecificClassInstance.mCurrentState != cWindow_MainMenu_GameSaveSlots.STATE_PRESS_START)
      return true;
    return false;
  }

  //---------------------------------------------------------------
  public static void reviewBeg_Request()
  {
    if (!cUtil.isAndroid()) return;
    if (mReviewBeg_HasShownDuringThisSession) return;
    mReviewBeg_HasShownDuringThisSession = true;

    if (mReviewBeg_TimesLeftToShow <= 0) return;
    mReviewBeg_TimesLeftToShow--;
    if (mReviewBeg_TimesLeftToShow >= 2) return;

    string s;
    // The language helper builds the text from the remaining count and returns the title through
    // its out parameter.
    cWindow_Message.mSpecificClassInstance.reqNew_OK(cPlayer.getMainPlayer(), cLanguage.REVIEW_BEG(mReviewBeg_TimesLeftToShow, out s), titleIn: s);
    cConfigManager.saveConfig();
  }
  //---------------------------------------------------------------
  public void currentGame_Set(int indexIn)
  {
    cGameSaveManager.setCurrentGameSaveIndex(indexIn);

    if (cGameSaveManager.mCurrentGameSave.isValid()) currentGame_Load();
    else currentGame_CreateAsNew();
  }
  //---------------------------------------------------------------
  public void currentGame_Load()
  {
    state_Set(STATE_CHOSENGAME_WAITINGFORLOAD);
    cASyncManager.setState(cASyncManager.STATE_LOADCURRENT);
  }
  //---------------------------------------------------------------
  public void currentGame_CreateAsNew(bool overridePlayerCreationCheck_JustCreatedChar = false)
  {
    if (!overridePlayerCreationCheck_JustCreatedChar)
    {
      state_Set(STATE_PLAYERCREATION);
    }
    else
    {
      state_Set(STATE_CHOSENGAME_WAITINGFORCREATENEW);
      cASyncManager.setState(cASyncManager.STATE_CREATECURRENT);
    }
  }
  //---------------------------------------------------------------
  public void currentGame_Delete(bool createNewImmediatelyAfter = false)
  {
    state_Set(createNewImmediatelyAfter ? STATE_DELETE_GAME_WAITING_CREATENEWAFTER : STATE_DELETE_GAME_WAITING);
    cASyncManager.setState(cASyncManager.STATE_DELETECURRENT);
  }
  //---------------------------------------------------------------
  public override cGUIButton joypad_GetDefaultButtonFromJoypadComeIntoScope(bool isFromADifferentWindow = false, bool forceFromJoypadReEnterGame = false)
  {
    if (mCurrentState == STATE_PRESS_START) return null; // Skipping press start, we automatically accept joypad and bring us into the game saves selection

    if (mCurrentState == STATE_CHOOSE_GAME_SAVE)
    {
      return mButton_GaveSaveSlot[0];
    }
    if (mCurrentState == STATE_ENTER_GAME)
    {
      return mButton_EnterGame;
    }
    if (mCurrentState == STATE_PLAYERCREATION)
    {
      if (mPlayerCreationModule != null) return mPlayerCreationModule.mButton_Name;
      else return mButton_Back;
    }

    return mButton_GaveSaveSlot[0];
  }
  /// <summary>
  /// Returns the current save's slot button, or slot 0 when none has been chosen.
  /// </summary>
  cGUIButton joypad_GetLastSelectedGameSaveButton()
  {
    return mButton_GaveSaveSlot[cGameSaveManager.mCurrentGameSave != null ? cGameSaveManager.mCurrentGameSave.mIndexInContainer_ : 0];
  }
  //---------------------------------------------------------------
  void joypad_SetupMapping()
  {
    cGUIButton rt_0 = mButton_GaveSaveSlot[0];
    cGUIButton rt_1 = mButton_GaveSaveSlot[1];
    cGUIButton rt_2 = mButton_GaveSaveSlot[2];
    cGUIButton rt_3 = mButton_GaveSaveSlot[3];

    joypad_CreateExtension(0);

    // Stays null without a creation module; the enter button's up link then starts with a null
    // entry.
    cGUIButton player_0 = null;
    // Creation menu top
    if (mPlayerCreationModule != null)
    {
      // The creation controls form a small grid: name at the top, hair type and hair colour side
      // by side, then voice and skin colour, with the mode buttons in a column beside them.
      cGUIModule_PlayerCreation mod = mPlayerCreationModule;

      player_0 = mod.mButton_SkinColor;
      mod.mButton_Name.joypad_CreateExtension(0.8f, 0.6f)
        .setU(mButton_Back)
        .setD(mod.mButton_HairType
           , mButton_EnterGame
        )
        .setL(mPlayerCreationModule.mModeButton_HardMode.mButton, mButton_Back)
        .setR(mButton_Back)
      ;
      mod.mButton_HairType.joypad_CreateExtension(0.8f, 0.6f)
        .setU(mod.mButton_Name)
        .setD(mod.mButton_Voice
          , mButton_EnterGame
        )
        .setL(mPlayerCreationModule.mModeButton_PermaDeath.mButton, mod.mButton_HairColor)
        .setR(mod.mButton_HairColor)
      ;
      mod.mButton_HairColor.joypad_CreateExtension(0.8f, 0.6f)
        .setU(mod.mButton_Name)
        .setD(mod.mButton_SkinColor
          , mButton_EnterGame
        )
        .setL(mod.mButton_HairType)
        .setR(mod.mButton_HairType)
      ;
      mod.mButton_Voice.joypad_CreateExtension(0.8f, 0.6f)
        .setU(mod.mButton_HairType)
        .setD(mButton_EnterGame)
        .setL(mPlayerCreationModule.mModeButton_SpeedRun.mButton, mod.mButton_SkinColor)
        .setR(mod.mButton_SkinColor)
      ;
      mod.mButton_SkinColor.joypad_CreateExtension(0.8f, 0.6f)
        .setU(mod.mButton_HairColor)
        .setD(mButton_EnterGame)
        .setL(mod.mButton_Voice)
        .setR(mod.mButton_Voice)
      ;

      // Each mode button is linked only when it exists, since the module may be built without it.
      if (mod.mModeButton_HardMode.mButton != null)
      {
        mod.mModeButton_HardMode.mButton.joypad_CreateExtension(0.8f, 0.6f)
          .setU(mod.mModeButton_RogueLike.mButton, mod.mModeButton_SpeedRun.mButton)
          .setD(mod.mModeButton_PermaDeath.mButton, mButton_Back)
          .setL(mod.mButton_Name)
          .setR(mod.mButton_Name)
        ;
      }
      if (mod.mModeButton_PermaDeath.mButton != null)
      {
        mod.mModeButton_PermaDeath.mButton.joypad_CreateExtension(0.8f, 0.6f)
          .setU(mod.mModeButton_HardMode.mButton)
          .setD(mod.mModeButton_SpeedRun.mButton)
          .setL(mod.mButton_HairColor)
          .setR(mod.mButton_HairColor)
        ;
      }
      if (mod.mModeButton_SpeedRun.mButton != null)
      {
        mod.mModeButton_SpeedRun.mButton.joypad_CreateExtension(0.8f, 0.6f)
          .setU(mod.mModeButton_PermaDeath.mButton)
          .setD(mod.mModeButton_RogueLike.mButton, mButton_DeleteSave)
          .setL(mod.mButton_Voice)
          .setR(mod.mButton_Voice)
        ;
      }
      if (mod.mModeButton_RogueLike.mButton != null)
      {
        mod.mModeButton_RogueLike.mButton.joypad_CreateExtension(0.8f, 0.6f)
          .setU(mod.mModeButton_SpeedRun.mButton)
          .setD(mButton_DeleteSave, mod.mModeButton_HardMode.mButton)
          .setL(mButton_EnterGame)
          .setR(mButton_EnterGame)
        ;
      }
    }

    // The optional store widget buttons sit above the slots and are linked into the slot grid when
    // present.
    cGUIButton pctop_0 = null;
    cGUIButton pctop_1 = null;
    if (mGooglePlayGamesWidget_ != null && mGooglePlayGamesWidget_.mButton != null)
    {
      pctop_0 = mGooglePlayGamesWidget_.mButton;
      mGooglePlayGamesWidget_.mButton.joypad_CreateExtension(0.8f, 0.6f)
        .setU(mButton_EnterGame, mButton_ExitApplication, mButton_Options, rt_2)
        .setD(rt_0)
        .setL(mGooglePlayGamesWidget_.mButton_CloudSave, rt_0, mButton_Back, mButton_DeleteSave)
        .setR(mGooglePlayGamesWidget_.mButton_CloudSave, rt_1, mButton_DeleteSave)
        ;
    }
    if (mGooglePlayGamesWidget_ != null && mGooglePlayGamesWidget_.mButton_CloudSave != null)
    {
      pctop_1 = mGooglePlayGamesWidget_.mButton_CloudSave;
      mGooglePlayGamesWidget_.mButton_CloudSave.joypad_CreateExtension(0.8f, 0.6f)
        .setU(mButton_EnterGame, mButton_ExitApplication, mButton_Options, rt_2)
        .setD(rt_1)
        .setL(pctop_0, rt_0, mButton_Back, mButton_DeleteSave)
        .setR(pctop_0, rt_1, mButton_DeleteSave)
        ;
    }

    // Slots form a 2x2 grid: 0 and 1 on the top row, 2 and 3 below, with left and right swapping
    // within a row and up and down moving between rows.
    rt_0.joypad_CreateExtension(0.8f, 0.6f)
      .setU(pctop_0, pctop_1, rt_2, mButton_EnterGame)
      .setD(rt_2, mButton_EnterGame)
      .setL(rt_1, mButton_Back, mButton_DeleteSave)
      .setR(rt_1, mButton_DeleteSave)
      ;
    rt_1.joypad_CreateExtension(0.8f, 0.6f)
      .setU(pctop_1, pctop_0, rt_3, mButton_EnterGame)
      .setD(rt_3, mButton_EnterGame)
      .setL(rt_0, mButton_Back, mButton_DeleteSave)
      .setR(rt_0, mButton_DeleteSave)
      ;
    rt_2.joypad_CreateExtension(0.8f, 0.6f)
      .setU(rt_0, mButton_EnterGame)
      .setD(mButton_EnterGame, mButton_Options, mButton_Back)
      .setL(rt_3, mButton_Back, mButton_DeleteSave)
      .setR(rt_3, mButton_DeleteSave)
      ;
    rt_3.joypad_CreateExtension(0.8f, 0.6f)
      .setU(rt_1, mButton_EnterGame)
      .setD(mButton_EnterGame, mButton_Options, mButton_Back)
      .setL(rt_2, mButton_Back, mButton_DeleteSave)
      .setR(rt_2, mButton_DeleteSave)
      ;

    // The enter button links up to the creation controls and the slots, and down to options, exit
    // and the slots, so it is reachable from both creation and slot choice.
    mButton_EnterGame.joypad_CreateExtension(0.8f, 0.6f)
      .setU(player_0, rt_0, rt_1, rt_2, rt_3)
      .setD(mButton_Options, mButton_ExitApplication, rt_0, rt_1, rt_2, rt_3)
      .setL(mPlayerCreationModule.mModeButton_RogueLike.mButton, mPlayerCreationModule.mModeButton_SpeedRun.mButton, mButton_Back)
      .setR(mButton_DeleteSave, mPlayerCreationModule.mModeButton_RogueLike.mButton, mPlayerCreationModule.mModeButton_SpeedRun.mButton, mButton_Back)
    ;

    mButton_Back.joypad_CreateExtension(0.8f, 0.6f)
        .setU(mPlayerCreationModule.mModeButton_RogueLike.mButton, mPlayerCreationModule.mModeButton_SpeedRun.mButton, mButton_EnterGame, rt_0, rt_1, rt_2, rt_3)
        .setD(rt_0, rt_1, rt_2, rt_3)
        .setL(mButton_EnterGame, mButton_Options, rt_2, rt_3, rt_0, rt_1)
        .setR(mButton_EnterGame, mButton_Options, rt_2, rt_3, rt_0, rt_1)
      ;

    if (mButton_Options != null)
    {
      mButton_Options.joypad_CreateExtension(0.8f, 0.6f)
        .setU(mButton_EnterGame, rt_2, rt_3, rt_0, rt_1)
        .setD(mButton_ExitApplication, pctop_0, pctop_1, rt_0, rt_1, rt_2, rt_3)
        .setL(mButton_Back, rt_2, rt_3, rt_0, rt_1)
        .setR(mButton_SteamRemotePlayHelp, mButton_Back, rt_2, rt_3, rt_0, rt_1)
        ;
    }
    if (mButton_SteamRemotePlayHelp != null)
    {
      mButton_SteamRemotePlayHelp.joypad_CreateExtension(0.8f, 0.6f)
        .setU(mButton_EnterGame, rt_2, rt_3, rt_0, rt_1)
        .setL(mButton_Options, mButton_Back, rt_2, rt_3, rt_0, rt_1)
        .setR(mButton_Options, mButton_Back, rt_2, rt_3, rt_0, rt_1)
        ;
    }
    if (mButton_ExitApplication != null)
    {
      mButton_ExitApplication.joypad_CreateExtension(0.8f, 0.6f)
        .setU(mButton_Options, rt_2, rt_3, rt_0, rt_1)
        .setD(pctop_0, pctop_1, rt_0, rt_1, rt_2, rt_3)
        .setL(mButton_Back, rt_2, rt_3, rt_0, rt_1)
        .setR(mButton_Back, rt_2, rt_3, rt_0, rt_1)
        ;
    }
    // The delete button only gets left and right links, back to the slots.
    mButton_DeleteSave.joypad_CreateExtension(0.7f, 0.6f)
      .setL(rt_2, rt_3, rt_0, rt_1)
      .setR(rt_2, rt_3, rt_0, rt_1)
      ;
  }
  //---------------------------------------------------------------
  public void state_Set(int stateIn)
  {
    if (mCurrentState == stateIn) return;

    // A save whose character died in perma-death mode cannot be entered: a message is shown and
    // the state stays unchanged.
    if (stateIn == STATE_FADINGOUT_TO_ENTER_GAME && cGameSaveManager.mCurrentGameSave != null && cGameSaveManager.mCurrentGameSave.mPermaDeath_Complete)
    {
      cWindow_Message.mSpecificClassInstance.reqNew_OK(cPlayer.getMainPlayer(), "This character has died on Permanent-Death Mode!\n\nYou cannot load this save!\n\nPlease delete it and start another.");
      return;
    }

    mState_HasJustBeenSet = true;
    mState_IsFirstFrameSinceSet = true;

    // Input managers are reset on every real state change, before the new state's setup.
    cPlayer.staticContainer_ResetInputManagers();

    fullyInit();

    // Checked before mCurrentState is overwritten, so the press-start sound plays when leaving
    // press start, not when entering it.
    if (mCurrentState == STATE_PRESS_START)
    {
      cAudioSFX.play(cAudioSFXTQ.sGUI_PressStart, 0.4f);
    }

    mCurrentState = stateIn;

    if (stateIn == STATE_FADINGOUT_TO_ENTER_GAME)
    {
      cAudioSFX.play(cAudioSFXTQ.sGUI_EnterGame);
    }

    if (mCurrentState == STATE_PLAYERCREATION)
    {
      // Moves joypad navigation onto this window for character creation unless a message window is
      // currently showing.
      if (mLinkedPlayer != null && !cWindow_Message.mSpecificClassInstance.mIsActive)
      {
        mLinkedPlayer.mInputManager_Mem.mJoypadWrapper.guiNav_NotifyNewWindowActivated(this);
      }
    }

    if (mCurrentState == STATE_CHOOSE_GAME_SAVE)
    {
      // Shown once on reaching slot choice, on platforms other than PS4 and Xbox One; the flag is
      // saved right away so it does not return.
      if (!cConfigManager.mHasShownNews_1
        && !cUtil.isPS4()
        && !cUtil.isXboxOne()
        )
      {
        cWindow_Message.mSpecificClassInstance.reqNew_OK(cPlayer.getMainPlayer(), "Hard Mode and Perma-Death mode now available to play!\n\nA new game save is recommended for these game modes. Please create a new game to check them out!");
        cConfigManager.mHasShownNews_1 = true;
        cConfigManager.saveConfig();
      }
    }
  }
  //---------------------------------------------------------------
  public void sync_XboxOneWidget()
  {

  }
  //---------------------------------------------------------------
  public void sync_GameSaveToGUIButton(cGUIButton_GameSaveSlot buttonIn, cEntity entityIn, cGameSaveData saveDataIn)
  {
    bool isValidGameSave = false;
    cGameSaveDataTQ saveDataTQ = null;
    if (saveDataIn != null)
    {
      // The cast means non-null data must be a cGameSaveDataTQ, or this throws
      // InvalidCastException.
      saveDataTQ = (cGameSaveDataTQ)saveDataIn;
      isValidGameSave = saveDataTQ.isValid();
    }
    buttonIn.syncToGameSave(entityIn, saveDataTQ, isValidGameSave);
  }
  //---------------------------------------------------------------
  //---------------------------------------------------------------
  // Some base methods are overriden
  // Note: A lot of these will NOT have base as it has its
  //       own distinct methods of hiding and showing.
  //---------------------------------------------------------------
  //---------------------------------------------------------------
  public override bool button_HandleClick(cGUIButton bIn, cClickInfo clickInfoIn)
  {
    // While fading into the game, every click is consumed and ignored.
    if (mCurrentState == STATE_FADINGOUT_TO_ENTER_GAME) return true;
    // Returning false leaves shoulder-button presses to other handlers.
    if (clickInfoIn.mJoypad_L1 || clickInfoIn.mJoypad_R1) return false;

    // The creation module gets the first chance at every click; anything it handles stops here.
    if (mPlayerCreationModule.button_HandleClick(bIn, clickInfoIn)) return true;

    if (bIn == mButton_Back)
    {
      button_HandleCancelOrBackRequest(clickInfoIn);
      return true;
    }
    else if (bIn == mButton_ExitApplication)
    {
      cWindow_Message.mSpecificClassInstance.reqNew_YES_NO(mLinkedPlayer,
                                                            cLanguage.GUI_MESSAGE_EXIT_APPLICATION,
                                                            new cAction((int)cAction.ACTION_TYPE.EXIT_APPLICATION),
                                                            null,
                                                            cLanguage.GUI_MESSAGE_EXIT_APPLICATION_TITLE
                                                            );
      return true;
    }
    else if (bIn == mButton_EnterGame)
    {
      handleButton_EnterGame(bIn, clickInfoIn);
      return true;
    }
    else if (bIn == mButton_SteamRemotePlayHelp)
    {
      // Off PC, this click falls through to the final return false.
      if (cUtil.isPC())
      {
        cUtil.goToWebsite(URL_STEAMREMOTEPLAYHELP);
        return true;
      }
    }

    else if (bIn == mButton_Options)
    {
      if (cWindow_Options.mSpecificClassInstance != null)
      {
        cWindow_Options.mSpecificClassInstance.setActive_OverrideLinkedPlayer_ONLY_FOR_SHARED_WINDOWS(true, clickInfoIn.mSourcePlayer);
      }
      return true;
    }

    else if (bIn == mButton_DeleteSave)
    {
      handleButton_DeleteSave(bIn, clickInfoIn);
      return true;
    }

    else
    {
      // A slot click is always consumed but only acts during slot choice, so clicks during loading
      // or creation are ignored.
      for(int i = 0; i < mButton_GaveSaveSlot.Length; i++)
      {
        if (mButton_GaveSaveSlot[i] == bIn)
        {
          if (mCurrentState == STATE_CHOOSE_GAME_SAVE)
          {
            currentGame_Set(i);
          }
          return true;
        }
      }
    }

    return false;
  }
  //---------------------------------------------------------------
  public override void button_HandleCancelOrBackRequest(cClickInfo clickInfoIn)
  {
    // The sound and input reset happen in every state, but only slot choice, enter-game and player
    // creation move backwards.
    sfx_PlayGenericBack();

    cPlayer.staticContainer_ResetInputManagers();

    if (mCurrentState == STATE_CHOOSE_GAME_SAVE)
    {
      // Back in this context we go back to title screen
      state_Set(STATE_PRESS_START);
    }
    else if (mCurrentState == STATE_ENTER_GAME)
    {
      state_Set(STATE_CHOOSE_GAME_SAVE);
    }
    else if (mCurrentState == STATE_PLAYERCREATION)
    {
      state_Set(STATE_CHOOSE_GAME_SAVE);
    }
  }
  //---------------------------------------------------------------
  public void handleButton_EnterGame(cGUIButton bIn, cClickInfo clickInfoIn)
  {
    // In creation, a failed verification shows the reasons gathered in errorStr; in enter-game,
    // the same button starts the fade into the game.
    if (mCurrentState == STATE_PLAYERCREATION)
    {
      // Verify that the player can actually create a character first
      string errorStr = "";
      if (mPlayerCreationModule.verify_CurrentValues(ref errorStr))
      {
        // DONE! Create new!
        currentGame_CreateAsNew(true);
      }
      else
      {
        // Error! We are missing things!
        cWindow_Message.mSpecificClassInstance.reqNew_OK_Error(mLinkedPlayer,
                                                               cLanguage.GUI_PLAYERCREATE_ERROR_CANNOT_CREATE_CHARACTER + "\n" + errorStr);
      }
    }
    else if (mCurrentState == STATE_ENTER_GAME)
    {
      state_Set(STATE_FADINGOUT_TO_ENTER_GAME);
    }
  }
  //---------------------------------------------------------------
  public void handleButton_DeleteSave(cGUIButton bIn, cClickInfo clickInfoIn)
  {
    sfx_PlayGenericBack();

    // Deleting is only offered from the chosen-save screen; YES on the confirmation deletes the
    // current game.
    if (mCurrentState == STATE_ENTER_GAME)
    {
      cWindow_Message.mSpecificClassInstance.reqNew_YES_NO(mLinkedPlayer,
                                                           cLanguage.GUI_MESSAGE_DELETEGAME,
                                                           new cAction((int)cAction.ACTION_TYPE.DELETE_CURRENT_GAME),
                                                           null,
                                                           cLanguage.GUI_MESSAGE_DELETEGAME_TITLE
                                                          );
    }
  }
  //---------------------------------------------------------------
  public override void button_HandleNewHoverFromJoypad(cGUIButton bIn, Vector2 positionIn)
  {
    // Only during slot choice: hovering a slot makes it fully visible and focuses it, and hovering
    // anything else hides the slot cursor.
    if (mCurrentState == STATE_CHOOSE_GAME_SAVE)
    {
      for (int i = 0; i < mButton_GaveSaveSlot.Length; i++)
      {
        if (bIn == mButton_GaveSaveSlot[i])
        {
          mButton_GaveSaveSlot[i].alphaChanger_Set(1f, 1f);
          animation_SetSaveGameCursor_At(i);
          return;
        }
      }
      animation_SetSaveGameCursor_Hidden();
    }
  }
  //---------------------------------------------------------------
  public void joypad_RequestJoin(cJoypadDevice jp)
  {
    cUtil.log(cTextCol.red("DEPRICATED! REFACTOR THIS! WINDOW SHOULD NOT BE DEALING WITH PLAYERS AND JOYPADS!"));
    // Joins in a state's first frame are ignored, so the press that caused the change is not read
    // again.
    if (mState_IsFirstFrameSinceSet) return;

    // On press start, the joypad is bound to the main player and header loading starts.
    if (mCurrentState == STATE_PRESS_START)
    {
      // Join the main player!
      cPlayer p = cPlayer.getMainPlayer();
      setPlayer(p);
      cJoypadDeviceAssigner.setJoypad_BeingUsed(jp, p);

      state_Set(STATE_PRESSED_START_WAITINGFORLOADGAMEHEADERS);
    }
    else if (mCurrentState == STATE_CHOOSE_GAME_SAVE ||
              mCurrentState == STATE_PLAYERCREATION ||
              mCurrentState == STATE_ENTER_GAME)
    {
      // Join the main player!
      cPlayer p = cPlayer.getMainPlayer();
      // In the interactive states, a joypad is bound only if the main player has none yet, so a
      // second pad cannot take over.
      if (p != null && p.mInputManager_Mem.mJoypadWrapper.mJoypadDevice == null)
      {
        cJoypadDeviceAssigner.setJoypad_BeingUsed(jp, p);
        p.mInputManager_Mem.mJoypadWrapper.guiNav_NotifyNewWindowActivated(this);
      }
    }
  }
  //---------------------------------------------------------------
  public void joypad_NotifyMainPlayerJoined(cPlayer p, cJoypadDevice jp)
  {
    // The player is linked to the window before the first-frame check, so it is kept even when the
    // rest is skipped.
    setPlayer(p);
    
    if (mState_IsFirstFrameSinceSet) return;

    if (mCurrentState == STATE_PRESS_START)
    {
      cUtil.log("Press start - v222");
      state_Set(STATE_PRESSED_START_WAITINGFORLOADGAMEHEADERS);
    }
    else if (mCurrentState == STATE_CHOOSE_GAME_SAVE ||
              mCurrentState == STATE_PLAYERCREATION ||
              mCurrentState == STATE_ENTER_GAME)
    {
      p.mInputManager_Mem.mJoypadWrapper.guiNav_NotifyNewWindowActivated(this);
    }
  }
  //---------------------------------------------------------------
  public override void updateManual2()
  {
    if (mState_HasJustBeenSet) mState_HasJustBeenSet = false;
    if (mState_IsFirstFrameSinceSet)
    {
      // The background is told once per state change whether the menu is on press start.
      cMainMenu_Background.setOnPressStart(mCurrentState == STATE_PRESS_START);
    }
    cMainMenu_Background.updateManual();

    if (mPlayerCreationModule) mPlayerCreationModule.updateManual();

    // Handle specifics
    if (mCurrentState == STATE_PRESS_START)
    {
      if (mState_IsFirstFrameSinceSet)
      {
        // At 60 frames a second the 0.3-second delay lasts about 18 frames before
        // isOnPressStart_AndReadyToRecieveClicks can return true.
        mPressStart_DelayBeforeAcceptingNew = 0.3f;
        if (cWindow_Options.mSpecificClassInstance != null && cWindow_Options.mSpecificClassInstance.mIsActive) cWindow_Options.mSpecificClassInstance.setActive(false, true);
        
        cLightManager.setColor(cGameSettings.MAINMENU_LIGHTING_COLOR_PRESSTART, true);

        if (mXboxOneProfilePicker != null) mXboxOneProfilePicker.setActive(false, false);
        if (mGooglePlayGamesWidget_ != null) mGooglePlayGamesWidget_.setActive(false, false);
        if (mGoGWidget != null) mGoGWidget.setActive(false, false);


        // NOTE - User may have jumped backwards, so the text would already be animated. This is to check if it is the first time showing "press start".
        if (mIsFirstTimeShowingPressStart)
        {
          mSpineHelper_Title.play("fadeIn", false, 0, true, false, true);
          mSpineHelper_Title.queue("pressStart", true);

          // Save data is reset and, on mobile and PC, the controller remaps are reloaded only on
          // the first visit to press start.
          cGameSaveManager.resetFromLoad();
          if (cUtil.isMobile() || cUtil.isPC())
          {
            if (cWindow_GamepadRemap.mSpecificClassInstance != null)
              cWindow_GamepadRemap.mSpecificClassInstance.loadRemap();
            if (cUtil.isPC() && cWindow_KeyboardRemap.mSpecificClassInstance != null)
              cWindow_KeyboardRemap.mSpecificClassInstance.loadRemap();
          }
        }
        else
        {
          mSpineHelper_Title.play("pressStart", true, 0, true, false, true);
        }

        setAllButtons_AlphaChanger(0f);

        if (mLinkedPlayer != null)
          mLinkedPlayer.mInputManager_Mem.mJoypadWrapper.guiNav_SetCurrentButton(null); // No button as we don't allow joypad pressing

        mIsFirstTimeShowingPressStart = false;

        // All joypads are released so the next start press can claim one.
        cJoypadDeviceAssigner.allJoypads_Unassign();
      }
      else
      {
        if (mPressStart_DelayBeforeAcceptingNew > 0f) mPressStart_DelayBeforeAcceptingNew -= Time.deltaTime;

        // On platforms other than consoles, any key except back from the main player starts the
        // game; on consoles the join callbacks handle it.
        if (!cUtil.isConsole())
        {
          cPlayer p = cPlayer.getMainPlayer();
          if (p != null && p.mInputManager_Mem.anyKeyPressed_ExceptBack())
          {
            setPlayer(p);
            cUtil.log("Press start - v111");
            state_Set(STATE_PRESSED_START_WAITINGFORLOADGAMEHEADERS);
          }
        }
      }
    }
    else if (mCurrentState == STATE_PRESSED_START_WAITINGFORLOADGAMEHEADERS)
    {
      if (mState_IsFirstFrameSinceSet)
      {
        cLightManager.setColor(cGameSettings.MAINMENU_LIGHTING_COLOR_AFTER, true);

        // Header loading starts once on entry; the checks below poll its result every frame,
        // returning to press start on failure.
        cASyncManager.setState(cASyncManager.STATE_LOADHEADERS);

        if (mButton_ExitApplication != null && cUtil.isPC())
        {
          mButton_ExitApplication.setActive(true);
        }
      }

      if (cASyncManager.checkState(cASyncManager.STATE_LOADHEADERS_DONE))
      {
        state_Set(STATE_CHOOSE_GAME_SAVE);
      }
      else if (cASyncManager.checkState(cASyncManager.STATE_LOADHEADERS_FAILED))
      {
        // ERROR! Go back to PRESS START state
        cUtil.log("XBOX FAILUYRE");
        state_Set(STATE_PRESS_START);
      }
    }
    else if (mCurrentState == STATE_CHOOSE_GAME_SAVE)
    {
      if (mState_IsFirstFrameSinceSet)
      {
        mSpineHelper_Title.play("mainMenu", true, 0, true, false, true);

        if (mPlayerCreationModule) mPlayerCreationModule.setActive(false, false);

        // Re-showing the window and fading its buttons in, then hiding enter and delete, leaves
        // only the slots and the general buttons visible.
        setActive(true, true);
        setAllButtons_AlphaChanger(1f);

        animation_SetSaveGameCursor_Hidden();

        mButton_EnterGame.alphaChanger_Set(0f, 1f);
        mButton_DeleteSave.alphaChanger_Set(0f, 1f);

        if (mXboxOneProfilePicker != null) mXboxOneProfilePicker.setActive(cUtil.isXboxOne(), false);
        if (mGooglePlayGamesWidget_ != null) mGooglePlayGamesWidget_.setActive(false, false);
        if (mGoGWidget != null) mGoGWidget.setActive(true, false);

        // Game state is reset each time slot choice is entered, so nothing carries over from a
        // previous load.
        cResetManager.reset_PrepareForNewGame();

        // Move all of our game save buttons to their original positions
        for (int i = 0; i < mButton_GaveSaveSlot.Length; i++)
        {
          // Slots moved to the centre for enter-game slide back to their grid positions.
          mButton_GaveSaveSlot[i].movement_MoveTo_OriginalPosition(1f);
        }

        // Joypad focus goes back to the last chosen slot, or slot 0 if none was chosen.
        if (mLinkedPlayer != null)
          mLinkedPlayer.mInputManager_Mem.mJoypadWrapper.guiNav_SetCurrentButton(joypad_GetLastSelectedGameSaveButton());

        // Update xbox one widget
        sync_XboxOneWidget();
      }
    }
    else if (mCurrentState == STATE_CHOSENGAME_WAITINGFORLOAD)
    {
      // The message window is closed on both results; failure returns to slot choice.
      if (cASyncManager.checkState(cASyncManager.STATE_LOADCURRENT_DONE))
      {
        cWindow_Message.mSpecificClassInstance.setActive(false, true);
        state_Set(STATE_ENTER_GAME);
      }
      else if (cASyncManager.checkState(cASyncManager.STATE_LOADORCREATE_FAILED))
      {
        cWindow_Message.mSpecificClassInstance.setActive(false, true);
        state_Set(STATE_CHOOSE_GAME_SAVE);
      }
    }
    else if (mCurrentState == STATE_CHOSENGAME_WAITINGFORCREATENEW)
    {
      // A successful create goes straight to enter-game; failure returns to slot choice.
      if (cASyncManager.checkState(cASyncManager.STATE_CREATECURRENT_DONE))
      {
        cUtil.log("Create game save complete...SUCCESS");
        state_Set(STATE_ENTER_GAME);
      }
      else if (cASyncManager.checkState(cASyncManager.STATE_LOADORCREATE_FAILED))
      {
        cUtil.log("Create game save complete...ERROR");
        state_Set(STATE_CHOOSE_GAME_SAVE);
      }
    }
    else if (mCurrentState == STATE_PLAYERCREATION)
    {
      if (mState_IsFirstFrameSinceSet)
      {
        // Without a creation module only an error is logged; the widgets below are still hidden.
        if (mPlayerCreationModule == null) cUtil.log(cTextCol.red("ERROR! No Player Creation module found!"));
        else
        {
          // Deactivate all game save slots
          for(int i = 0; i < mButton_GaveSaveSlot.Length; i++)
          {
            mButton_GaveSaveSlot[i].alphaChanger_Set(0f, 1f);
          }
          mButton_EnterGame.alphaChanger_Set(1f, 1f);

          // The module is given the enter button, reset to default values, shown, then synced with
          // null data.
          mPlayerCreationModule.setAboutToUse(mButton_EnterGame);
          mPlayerCreationModule.reset();
          if (mPlayerCreationModule) mPlayerCreationModule.setActive(true, false);
          mPlayerCreationModule.sync(null);
        }
        if (mXboxOneProfilePicker != null) mXboxOneProfilePicker.setActive(false, false);
        if (mGooglePlayGamesWidget_ != null) mGooglePlayGamesWidget_.setActive(false, false);
        if (mGoGWidget != null) mGoGWidget.setActive(false, false);
      }
    }
    else if (mCurrentState == STATE_ENTER_GAME)
    {
      if (mState_IsFirstFrameSinceSet)
      {
        if (mPlayerCreationModule) mPlayerCreationModule.setActive(false, false);

        // Show the correct save
        // Move correct button into position
        // Make sure to show data for that
        for (int i = 0; i < mButton_GaveSaveSlot.Length; i++)
        {
          // Only the current save's slot stays visible; it slides to the centre position and is
          // synced with player entity 0 and that slot's data. This needs a chosen save, or
          // mCurrentGameSave is null here.
          if (i == cGameSaveManager.mCurrentGameSave.mIndexInContainer_)
          {
            mButton_GaveSaveSlot[i].alphaChanger_Set(1f, 1f);
            mButton_GaveSaveSlot[i].movement_MoveTo_LocalPosition(mButton_GameSaveSlotCentre_LocalPos.x, mButton_GameSaveSlotCentre_LocalPos.y, 1f);
            animation_SetSaveGameCursor_At(i);
            sync_GameSaveToGUIButton(mButton_GaveSaveSlot[i], cGameSaveManager.playerEntity_Get(0), cGameSaveManager.mGameSaveData[i]);
          }
          else
            mButton_GaveSaveSlot[i].alphaChanger_Set(0f, 1f);
        }
        mButton_EnterGame.alphaChanger_Set(1f, 1f);
        // Delete is shown partly faded beside the fully visible enter button.
        mButton_DeleteSave.alphaChanger_Set(0.7f, 1f);

        mButton_EnterGame.setText(cLanguage.GUI_MAINMENU_ENTER_GAME);

        if (mXboxOneProfilePicker != null) mXboxOneProfilePicker.setActive(false, false);
        if (mGooglePlayGamesWidget_ != null) mGooglePlayGamesWidget_.setActive(false, false);
        if (mGoGWidget != null) mGoGWidget.setActive(false, false);

        if (mLinkedPlayer != null)
          mLinkedPlayer.mInputManager_Mem.mJoypadWrapper.guiNav_SetCurrentButton(mButton_EnterGame);
      }
    }
    else if (mCurrentState == STATE_FADINGOUT_TO_ENTER_GAME)
    {
      // The fade runs the enter-game action when it finishes; this window only starts the music
      // and screen fade here and does not itself leave the menu.
      if (mState_IsFirstFrameSinceSet)
      {
        cAudioMusic.fade_RequestFadeToSilent(false, 1f);
        cFadeManager.request_FadeToBlack(1f, new cAction((int)cAction.ACTION_TYPE.ENTER_GAME));
      }
    }
    else if (mCurrentState == STATE_DELETE_GAME_WAITING)
    {
      if (cASyncManager.checkState(cASyncManager.STATE_DELETECURRENT_DONE))
      {
        // The slot will have changed, we should sync that data
        sync_GameSaveToGUIButton(mButton_GaveSaveSlot[cGameSaveManager.mCurrentGameSave.mIndexInContainer_],
                                  cGameSaveManager.playerEntity_GetSafe(), cGameSaveManager.mCurrentGameSave);

        state_Set(STATE_CHOOSE_GAME_SAVE);
      }
    }
    else if (mCurrentState == STATE_DELETE_GAME_WAITING_CREATENEWAFTER)
    {
      if (cASyncManager.checkState(cASyncManager.STATE_DELETECURRENT_DONE))
      {
        // The slot will have changed, we should sync that data
        sync_GameSaveToGUIButton(mButton_GaveSaveSlot[cGameSaveManager.mCurrentGameSave.mIndexInContainer_],
          cGameSaveManager.playerEntity_GetSafe(), cGameSaveManager.mCurrentGameSave);

        // Called with its default argument, so it opens character creation for the emptied slot.
        currentGame_CreateAsNew();
      }
    }

    // Every button is updated each frame, in all states.
    for (int i = 0; i < mContainer_Buttons.mTotal; i++)
    {
      ((cGUIButton)mContainer_Buttons.get(i)).updateManual();
    }

    // Cleared only if no state_Set happened during this update; otherwise the new state keeps the
    // flag for its own first frame.
    if (!mState_HasJustBeenSet) mState_IsFirstFrameSinceSet = false;
  }
  //---------------------------------------------------------------
} // END OF CLASS
