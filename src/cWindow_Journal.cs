/*
 * Shows a paged journal window of ten rows that can list hunted creatures, recipes to choose from,
 * fish, collectable items or achievements, depending on the stored context. fullyInit builds the
 * ten cWindow_Journal_Sub rows from child transforms. sync then runs one routine per context that
 * works out which entries fall on the current page, fills each row through a matching setValue
 * variant and hides rows past the end. Rows show "???" until their entry may be revealed. The
 * title carries an overall completion percentage, and opening the window can award
 * journal-completion achievements.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// One on-screen journal row. It holds the widgets that cWindow_Journal.fullyInit wires up and the
/// single data entry it currently displays; each setValue variant links one kind of data and either
/// reveals the row or masks it.
/// </summary>
public class cWindow_Journal_Sub
{
    /// <summary>
    /// Position of this row in the window's ten-slot array, fixed by the constructor.
    /// </summary>
    public int mIndexInArray;

    public GameObject mMainGameObject;
    public GameObject mGameObject_100PercentCompleted;
    public cGUIButton mButton_Main;
    public TextMeshProUGUI mText_Name;
    public TextMeshProUGUI mText_Progress;
    public cGUIProgressBar mProgressBar;
    public Image mSprite;
    /// <summary>
    /// The prefab's placeholder sprite, captured at init so hunting rows can reset to it before
    /// sizing.
    /// </summary>
    public Sprite mSprite_OriginalSprite;
    public cEntityData mLinkedEntityData;
    public cRecipeData mLinkedRecipeData;
    public cItemData mLinkedFishingData;
    public cItemData mLinkedItemCollectingData;
    public cAchievementData mLinkedAchievementData;

    /// <summary>
    /// Progress from 0 to 1 written by the last setValue call; the item and achievement variants
    /// only ever store 1 or 0.
    /// </summary>
    public float mLastSyncedProgress;
    public bool mIsActive;
    /// <summary>
    /// True while the row shows the "???" mask instead of its entry.
    /// </summary>
    public bool mIsEntryHidden;

    public cWindow_Journal_Sub(int indexIn) { mIndexInArray = indexIn; }

    /// <summary>
    /// Clears every linked data reference, whether activating or hiding, so a row reused for
    /// another page or context never keeps the previous entry's link; the click handler reads
    /// mLinkedRecipeData, so a stale link would choose the wrong recipe. The sync routines call
    /// this before a setValue variant.
    /// </summary>
    public void setActive(bool valIn)
    {
        mMainGameObject.SetActive(valIn);

        mLinkedEntityData = null;
        mLinkedRecipeData = null;
        mLinkedFishingData = null;
        mLinkedItemCollectingData = null;
        mLinkedAchievementData = null;

        mIsActive = valIn;
    }

    /// <summary>
    /// Hunting rows are masked unless the entity allows details for this player's data, or
    /// CHEAT_IMMORTAL is set.
    /// </summary>
    public void setValue(cPlayerData playerData, cEntityData e, float calculatedProgressIn)
    {
        mLinkedEntityData = e;

        //Set used data.
        mLastSyncedProgress = calculatedProgressIn;

        //set the GUI
        if ((!e.huntingJournal_CanShowDetails(playerData))
            && (!cGameSettings.CHEAT_IMMORTAL))
        {
            mIsEntryHidden = true;
            if (mText_Progress) mText_Progress.text = "0%";
            if (mProgressBar) mProgressBar.setImmediate(0f, 1f);
            if (mText_Name) mText_Name.text = "???";
            if (mSprite != null) mSprite.enabled = false;
            if (mGameObject_100PercentCompleted) mGameObject_100PercentCompleted.SetActive(false); ;
            return;
        }

        mIsEntryHidden = false;
        // The int cast truncates, so only a full 1 reads "100%": 0.456 shows "45%" and 0.999 shows
        // "99%".
        if (mText_Progress) mText_Progress.text = (calculatedProgressIn < 1f) 
            ? (int)(calculatedProgressIn * 100f) + "%" 
            : "100%";
        if (mProgressBar) mProgressBar.setImmediate(calculatedProgressIn, 1f);
        if (mText_Name) mText_Name.text = e.mName;
        if (mSprite != null)
        {
            // Restoring the placeholder before SetNativeSize sizes the image from that
            // placeholder, not from the entity sprite swapped in two lines later; the settings
            // scale is then applied on top.
            mSprite.sprite = mSprite_OriginalSprite;
            mSprite.SetNativeSize();
            mSprite.transform.localScale = cGameSettings.GUI_JOURNAL_SPRITESCALE_ENTITY_HUNTING;
            mSprite.sprite = e.mSprite_GUIOnly;
            mSprite.enabled = true;
        }
        if (mGameObject_100PercentCompleted) mGameObject_100PercentCompleted.SetActive(calculatedProgressIn >= 1f);

    }

    /// <summary>
    /// Recipe rows are masked while the recipe reports itself locked.
    /// </summary>
    public void setValue(cRecipeData r, float calculatedProgressIn)
    {
        mLinkedRecipeData = r;

        //Set used data.
        mLastSyncedProgress = calculatedProgressIn;

        //set the GUI
        if (r.isLocked())
        {
            mIsEntryHidden = true;
            if (mText_Progress) mText_Progress.text = "0%";
            if (mProgressBar) mProgressBar.setImmediate(0f, 1f);
            if (mText_Name) mText_Name.text = "???";
            if (mSprite != null) mSprite.enabled = false;
            if (mGameObject_100PercentCompleted) mGameObject_100PercentCompleted.SetActive(false); ;
            return;
        }

        mIsEntryHidden = false;
        if (mText_Progress) mText_Progress.text = (calculatedProgressIn < 1f)
            ? (int)(calculatedProgressIn * 100f) + "%"
            : "100%";
        if (mProgressBar) mProgressBar.setImmediate(calculatedProgressIn, 1f);
        if (mText_Name) mText_Name.text = r.getName_ForJournal();
        if (mSprite != null)
        {
            // A recipe with no result gets a null sprite, which the next lines disable;
            // SetNativeSize runs after assignment, so the size follows the result sprite.
            mSprite.sprite = (r.mResult != null) ? r.mResult.mSprite : null;
            mSprite.transform.localScale = cGameSettings.GUI_JOURNAL_SPRITESCALE_CRAFTING;
            mSprite.enabled = (mSprite.sprite != null);
            mSprite.SetNativeSize();
        }
        if (mGameObject_100PercentCompleted) mGameObject_100PercentCompleted.SetActive(calculatedProgressIn >= 1f);
    }

    /// <summary>
    /// Fish rows stay masked until at least one of that fish has been caught.
    /// </summary>
    public void setValue_Fishing(cItemData f, float calculatedProgressIn)
    {
        mLinkedFishingData = f;

        //Set used data.
        mLastSyncedProgress = calculatedProgressIn;

        //set the GUI
        if (!f.mFishingData.hasCaughtOne())
        {
            mIsEntryHidden = true;
            if (mText_Progress) mText_Progress.text = "0%";
            if (mProgressBar) mProgressBar.setImmediate(0f, 1f);
            if (mText_Name) mText_Name.text = "???";
            if (mSprite != null) mSprite.enabled = false;
            if (mGameObject_100PercentCompleted) mGameObject_100PercentCompleted.SetActive(false); ;
            return;
        }

        mIsEntryHidden = false;
        if (mText_Progress) mText_Progress.text = (calculatedProgressIn < 1f)
            ? (int)(calculatedProgressIn * 100f) + "%"
            : "100%";
        if (mProgressBar) mProgressBar.setImmediate(calculatedProgressIn, 1f);
        if (mText_Name) mText_Name.text = f.getName_NoQuotes_NoColor();
        if (mSprite != null)
        {
            mSprite.sprite = f.mSprite;
            mSprite.transform.localScale = cGameSettings.GUI_JOURNAL_SPRITESCALE_FISHING;
            mSprite.enabled = true;
            mSprite.SetNativeSize();
        }
        if (mGameObject_100PercentCompleted) mGameObject_100PercentCompleted.SetActive(calculatedProgressIn >= 1f);

    }

    public void setValue_ItemCollecting(cItemData itemTemp, cPlayerData playerDataIn)
    {
        mLinkedItemCollectingData = itemTemp;

        //Set used data.
        mLastSyncedProgress = (itemTemp.mCurrentGame_HasFoundOne) ? 1f : 0f;

        //set the GUI
        int pLevel = (playerDataIn != null) ? playerDataIn.mLevel : 0;
        // A row is revealed when the item was found, when it is equipment whose capped threshold
        // min(95, level * 0.9) is below the player level, or when attribute total 3 reaches 200.
        // Example: database level 50 gives 45, so player level 46 reveals it and 45 does not;
        // level 120 gives 108, capped to 95. A null player counts as level 0 and skips the
        // attribute check.
        if ((itemTemp.mCurrentGame_HasFoundOne)
            || ((itemTemp.isEquipment()) && ((Mathf.Min(95, itemTemp.mDatabase_EquipmentLevel_NOTUSEDFORGAME_JUSTDATABASECALC * 0.9f) < pLevel)))
            || ((playerDataIn != null) && (playerDataIn.mAttribute_Total[3] >= 200))
            )
        {

            mIsEntryHidden = false;
            // A revealed row may still be unfound, shown as "Not found" with an empty bar.
            if (mText_Progress) mText_Progress.text = (itemTemp.mCurrentGame_HasFoundOne)
                ? "Found"
                : "Not found";
            if (mProgressBar) mProgressBar.setImmediate(mLastSyncedProgress, 1f);
            if (mText_Name) mText_Name.text = itemTemp.getName_NoQuotes_NoColor();
            if (mSprite != null)
            {
                mSprite.sprite = itemTemp.mSprite;
                mSprite.transform.localScale = cGameSettings.GUI_JOURNAL_SPRITESCALE_FISHING;
                mSprite.enabled = true;
                mSprite.SetNativeSize();
            }
            if (mGameObject_100PercentCompleted) mGameObject_100PercentCompleted.SetActive(itemTemp.mCurrentGame_HasFoundOne);

        }
        else
        {
            mIsEntryHidden = true;
            if (mText_Progress) mText_Progress.text = "0%";
            if (mProgressBar) mProgressBar.setImmediate(0f, 1f);
            if (mText_Name) mText_Name.text = "???";
            if (mSprite != null) mSprite.enabled = false;
            if (mGameObject_100PercentCompleted) mGameObject_100PercentCompleted.SetActive(false); ;
        }
    }


    /// <summary>
    /// Achievement rows are never masked; they show no progress text and no sprite, and the bar is
    /// simply full or empty.
    /// </summary>
    public void setValue_Achievement(cAchievementData a)
    {
        mLinkedAchievementData = a;

        //Set used data.
        mLastSyncedProgress = (a.mHasBeenAchieved_OnceAndSaved) ? 1f : 0f;

        //set the GUI
        mIsEntryHidden = false;
        if (mText_Progress) mText_Progress.text = "";
        if (mProgressBar) mProgressBar.setImmediate(mLastSyncedProgress, 1f);
        if (mText_Name) mText_Name.text = a.mName;
        if (mSprite != null)
        {
            mSprite.enabled = false;
        }
        if (mGameObject_100PercentCompleted) mGameObject_100PercentCompleted.SetActive(a.mHasBeenAchieved_OnceAndSaved);

    }
}

/// <summary>
/// Journal window whose ten rows are filled from the database chosen by mContext, one page at a
/// time.
/// </summary>
public class cWindow_Journal : cWindow
{
    /// <summary>
    /// Context ids stored in mContext; setTitle, sync and button_HandleClick each switch on them.
    /// </summary>
    public const int CONTEXT_ENTITY_HUNTING = 1;
    public const int CONTEXT_CRAFT_CHOOSINGRECIPE = 2;
    public const int CONTEXT_FISHING = 3;
    public const int CONTEXT_ITEMCOLLECTING = 4;
    public const int CONTEXT_ACHIEVEMENTS = 5;

    TextMeshProUGUI mText_Title;
    cGUIButton mButton_Close;

    /// <summary>
    /// Owns the current page, the page count and the previous and next page buttons.
    /// </summary>
    cGUIPageSystem mPageSystem = new cGUIPageSystem();
    /// <summary>
    /// Set only through setContextAndSetActive.
    /// </summary>
    [System.NonSerialized] public int mContext;
    
    //These purposes is to only show skills related to this (and universal skils).
    //When null, it shows all.
    public cSkillData mContext_RelatedSkillFilter;


    public cGUIModule_CanvasGroupFader mCanvasFaderOnPageTurn;
    /// <summary>
    /// The ten rows, null until fullyInit has run.
    /// </summary>
    public cWindow_Journal_Sub[] mJournalData;

    public Image mKeySprite_PageL, mKeySprite_PageR;
    // Use this for initialization
    void Awake() { mOriginalLocalScale = this.transform.localScale; mWindowType = WINDOWTYPE_NONCRITICAL; }

    /// <summary>
    /// Hides the window at start so it only appears through setActive.
    /// </summary>
    void Start()
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Runs once, guarded by mHasFullyInit; sync also calls it, so a first sync builds the rows
    /// itself. The "container" child needs at least ten children, each with mainBox, barMask/bar,
    /// sprite and name; progressValue and complete are optional. Joypad mapping comes last because
    /// it links the finished row buttons and reads mLinkedPlayer.mPlayerWindow, which must already
    /// be set.
    /// </summary>
    public override void fullyInit()
    {
        if (mHasFullyInit) { return; }
        mHasFullyInit = true;

        // The anchor values are set first because windowPosition_Set reads them.
        mPositionAnchorX = 0f; mPositionAnchorY = 0.5f; windowPosition_Set();

        backdrop_Create(transform.Find("backdrop"), null);
        mButton_Close = button_CreateFromUIImageTransform(transform.Find("buttonClose"), null, -1, 4);
        mPageSystem.initFromWindowFullyInit(this, mCanvasFaderOnPageTurn, null, null);
        mPageSystem.setKeySprites(mKeySprite_PageL, mKeySprite_PageR);
        Transform t = transform.Find("imgNamebar/text");
        if (t) { mText_Title = t.GetComponent<TextMeshProUGUI>(); }

        cWindow_Journal_Sub j = null;
        cGUIButton b = null;
        mJournalData = new cWindow_Journal_Sub[10];
        Transform containerPanelT = transform.Find("container");
        for (int i = 0; i < mJournalData.Length; i++)
        {
            t = containerPanelT.GetChild(i);
            j = new cWindow_Journal_Sub(i);
            mJournalData[i] = j;

            j.mButton_Main = b = button_CreateFromUIImageTransform(t.Find("mainBox"), null, -1, 1);
            j.mMainGameObject = t.gameObject;
            j.mProgressBar = t.Find("barMask/bar").GetComponent<cGUIProgressBar>();
            j.mSprite = t.Find("sprite").GetComponent<Image>();
            // Captured before any setValue call replaces the image's sprite.
            j.mSprite_OriginalSprite = j.mSprite.sprite;
            j.mText_Name = t.Find("name").GetComponent<TextMeshProUGUI>();
            Transform progressT = t.Find("progressValue");
            if (progressT) { j.mText_Progress = progressT.GetComponent<TextMeshProUGUI>(); }
            progressT = t.Find("complete");
            if (progressT) { j.mGameObject_100PercentCompleted = progressT.gameObject; }
        }

        buttons_RecalcAllPixelSizes();
        joypad_SetupMapping();

    }






    /// <summary>
    /// Context and skill filter are stored before activation because sync reads both when it fills
    /// the rows.
    /// </summary>
    public void setContextAndSetActive(int contextIn, cSkillData relatedSkillIn = null)
    {
        mContext = contextIn;
        mContext_RelatedSkillFilter = relatedSkillIn;
        this.setActive(true, true);
    }
    /// <summary>
    /// The recipe context gets a fixed title with no percentage; an unknown context leaves the
    /// title unchanged.
    /// </summary>
    public void setTitle()
    {
        if (mText_Title == null) { return; }
        switch (mContext)
        {
            case CONTEXT_ACHIEVEMENTS: mText_Title.text = "Goals - " + calcOverallCompletionString_Slow(mContext, mLinkedPlayer.mCurrentlyControllingEntity); break;
            case CONTEXT_ENTITY_HUNTING: mText_Title.text = "Hunting Journal - " + calcOverallCompletionString_Slow(mContext, mLinkedPlayer.mCurrentlyControllingEntity); break;
            case CONTEXT_CRAFT_CHOOSINGRECIPE: mText_Title.text = "Choose Recipe"; break;
            case CONTEXT_FISHING: mText_Title.text = "Fishing Journal - " + calcOverallCompletionString_Slow(mContext, mLinkedPlayer.mCurrentlyControllingEntity); break;
            case CONTEXT_ITEMCOLLECTING: mText_Title.text = "Item Journal - " + calcOverallCompletionString_Slow(mContext, mLinkedPlayer.mCurrentlyControllingEntity); break;
        }
    }

    /// <summary>
    /// Linear search over the ten rows; returns null before fullyInit or when no row owns the
    /// button.
    /// </summary>
    public cWindow_Journal_Sub getJournalSub_FromGUIButton(cGUIButton b)
    {
        if (mJournalData == null) { return null; }
        for (int i = 0; i < mJournalData.Length; i++)
        {
            if (mJournalData[i].mButton_Main == b) { return mJournalData[i]; }
        }
        return null;
    }

    /// <summary>
    /// Counts entries that reach full completion in the context's database and turns the ratio into
    /// a whole percentage. When every entry is done, or the total is zero, the count is at least
    /// the total and gold "100%" is returned. The recipe context and unknown ids return "". Each
    /// call recomputes every entry.
    /// </summary>
    public static string calcOverallCompletionString_Slow(int contextIn, cEntity eIn)
    {
        if (contextIn == CONTEXT_ENTITY_HUNTING)
        {
            int total_HasCompleted = 0;
            int total_Total = DBEntity.mHuntingJournal_OrderedEntityData_Total;
            for (int i = 0; i < total_Total; i++)
            {
                total_HasCompleted += (cFormulaManagerTQ.journal_EntityHunting_CalcCompletion(DBEntity.getSafe_HuntingJournal(i)) >= 1f) ? 1 : 0;
            }
            if (total_HasCompleted >= total_Total)
            {
                return cTextCol.gold("100%");
            }

            // The count is cast to float so the ratio is fractional: 7 of 20 gives 0.35.
            return cUtil.floatToPercentInt((float)total_HasCompleted / total_Total) + "%";
        }
        else if (contextIn == CONTEXT_FISHING)
        {
            int total_HasCompleted = 0;
            int total_Total = cFishingGameManager.mFishingJournal_TotalFish_ItemDataArray_Total;
            for (int i = 0; i < total_Total; i++)
            {
                total_HasCompleted += (cFormulaManagerTQ.journal_Fishing_CalcCompletion(cFishingGameManager.mFishingJournal_TotalFish_ItemDataArray[i].mFishingData) >= 1f) ? 1 : 0;
            }
            if (total_HasCompleted >= total_Total)
            {
                return cTextCol.gold("100%");
            }

            return cUtil.floatToPercentInt((float)total_HasCompleted / total_Total) + "%";
        }
        else if (contextIn == CONTEXT_ITEMCOLLECTING)
        {
            int total_HasFound = 0;
            int total_Total = DBItem.mItemArray_ItemCollecting_Journal_TotalCount;
            for (int i = 0; i < total_Total; i++)
            {
                total_HasFound += (DBItem.mItemArray_ItemCollecting_Journal[i].mCurrentGame_HasFoundOne) ? 1 : 0;
            }
            if (total_HasFound >= total_Total)
            {
                return cTextCol.gold("100%");
            }

            return cUtil.floatToPercentInt((float)total_HasFound / total_Total) + "%";
        }
        else if (contextIn == CONTEXT_ACHIEVEMENTS)
        {
            int total_HasFound = 0;
            int total_Total = DBAchievement.mTotal;
            for (int i = 0; i < total_Total; i++)
            {
                total_HasFound += (DBAchievement.mData[i].mHasBeenAchieved_OnceAndSaved) ? 1 : 0;
            }
            if (total_HasFound >= total_Total)
            {
                return cTextCol.gold("100%");
            }

            return cUtil.floatToPercentInt((float)total_HasFound / total_Total) + "%";
        }


        return "";
    }



    /// <summary>
    /// Opens with firstTime true so the completion-achievement checks in sync run on each opening,
    /// then slides the window in from offscreen.
    /// </summary>
    public override void onActivated()
    {
        sync(true);
        windowPosition_SetAutoMove_FromOffscreenToOnScreen();

    }

    /// <summary>
    /// Tells the player window that this window closed, when that window exists.
    /// </summary>
    public override void onDeactivated()
    {
        if ((mLinkedPlayer != null) && (mLinkedPlayer.mPlayerWindow != null)) { mLinkedPlayer.mPlayerWindow.closeNotify(this); }
    }



    /// <summary>
    /// Focus goes to the first row if it is active, otherwise to the next-page button, for example
    /// when the page has no entries.
    /// </summary>
    public override cGUIButton joypad_GetDefaultButtonFromJoypadComeIntoScope(bool isFromADifferentWindow = false, bool forceFromJoypadReEnterGame = false)
    {
        return ((mJournalData != null) && (mJournalData[0].mButton_Main != null) && (mJournalData[0].mButton_Main.isActive()))
            ? mJournalData[0].mButton_Main
            : mPageSystem.mButton_PageNext;
    }

    /// <summary>
    /// Builds the joypad neighbour links between rows, page buttons and the close button; it runs
    /// once from fullyInit.
    /// </summary>
    void joypad_SetupMapping()
    {
        joypad_CreateExtension(0);

        //Set these.
        //LEFT ENTITY COLUMN - goes up, or it goes to the very last page button
        for (int i = 0; i < mJournalData.Length; i++)
        {
            // Up from row 0 leads to the close button and from any other row to the row above;
            // right leads to whatever the player window lists for that direction.
            mJournalData[i].mButton_Main.joypad_CreateExtension(0.95f, 0.6f)
                .setU((i == 0) ? mButton_Close : mJournalData[i - 1].mButton_Main)
                .setR(mLinkedPlayer.mPlayerWindow.mWindowArray_PossibleGUINavToRight)
                ;
            // Rows with a row below move down to it, with the next-page button also given; the
            // last row has only the next-page button.
            if (i + 1 < mJournalData.Length)
            {
                mJournalData[i].mButton_Main.mExtension_Joypad.setD(mJournalData[i + 1].mButton_Main, mPageSystem.mButton_PageNext);
            }
            else
            {
                mJournalData[i].mButton_Main.mExtension_Joypad.setD(mPageSystem.mButton_PageNext);
            }
        }

        //PageSystem buttons

        mPageSystem.mButton_PageNext.joypad_CreateExtension(0.8f, 0.6f)
            .setD(mButton_Close)
            .setL(mPageSystem.mButton_PagePrev)
            .setR(mLinkedPlayer.mPlayerWindow.mWindowArray_PossibleGUINavToRight)
            ;

        mPageSystem.mButton_PagePrev.joypad_CreateExtension(0.8f, 0.6f)
            .setD(mButton_Close)
            .setL(mPageSystem.mButton_PageNext)
            .setR(mPageSystem.mButton_PageNext)
            ;

        //Set the array first.
        mPageSystem.mButton_PageNext.mExtension_Joypad.setU_ArraySize(mJournalData.Length);
        // The up-array has one slot per row and is filled by the reversed loop below.
        mPageSystem.mButton_PagePrev.mExtension_Joypad.setU_ArraySize(mJournalData.Length);

        //Set the array vars second - in order so that I can traverse in reverse from the last entry
        int count = 0;
        // Filled bottom to top, so mButtonU[0] is row 9 and mButtonU[9] is row 0.
        for (int i = mJournalData.Length - 1; i >= 0; i--)
        {
            mPageSystem.mButton_PageNext.mExtension_Joypad.mButtonU[count] = mJournalData[i].mButton_Main;
            mPageSystem.mButton_PagePrev.mExtension_Joypad.mButtonU[count] = mJournalData[i].mButton_Main;
            count++;
        }

        //Bottom CLOSE button
        mButton_Close.joypad_CreateExtension(0.8f, 0.6f).setU(mPageSystem.mButton_PagePrev).setD(mJournalData[0].mButton_Main, mPageSystem.mButton_PagePrev).setR(mPageSystem.mButton_PageNext);
    }

    /// <summary>
    /// Refreshes only while the window is open and showing the given context; otherwise nothing
    /// happens.
    /// </summary>
    public void syncIfActiveAndHasContext(int contextIn)
    {
        if ((mIsActive) && (mContext == contextIn)) { sync(false); }
    }

    /// <summary>
    /// Returns early when the window is closed or has no player. Otherwise it marks the smart boxes
    /// for resync, ensures init, sets the title, fills the rows for the context, and on first open
    /// checks the journal-completion achievements.
    /// </summary>
    public void sync(bool firstTime)
    {
        if (!mIsActive) { return; }
        if (mLinkedPlayer == null) { return; }

        //Sync smart box
        if ((mLinkedPlayer != null) && (mLinkedPlayer.mPlayerWindow != null) && (mLinkedPlayer.mPlayerWindow.mWindow_SmartBoxMain != null))
        {
            mLinkedPlayer.mPlayerWindow.mWindow_SmartBoxMain.setSomethingChanged_ForceSyncSmartBoxes_();
        }

        // fullyInit must come before the per-context routines because they index mJournalData.
        fullyInit();
        setTitle();
        switch (mContext)
        {
            case CONTEXT_ENTITY_HUNTING: syncEntityHunting(); break;
            case CONTEXT_CRAFT_CHOOSINGRECIPE: syncCraft(); break;
            case CONTEXT_FISHING: syncFishing(); break;
            case CONTEXT_ITEMCOLLECTING: syncItemCollecting(); break;
            case CONTEXT_ACHIEVEMENTS: syncAchievements(); break;
        }

        // Only onActivated passes true; page turns pass false, so the completion scans run once
        // per opening.
        if (firstTime)
        {
            if (mContext == CONTEXT_ITEMCOLLECTING)
            {
                // Skipped once awarded this session; otherwise every journal item is scanned and
                // the first unfound one stops the scan.
                if (!DBAchievementTQ.aJournalComplete_Item.mHasBeenAchieved_ThisSession)
                {
                    //Do checks/calcs here since it's a pretty rare calling
                    bool hasAchieved = true;
                    for (int i = 0; i < DBItem.mItemArray_ItemCollecting_Journal_TotalCount; i++)
                    {
                        if (!DBItem.mItemArray_ItemCollecting_Journal[i].mCurrentGame_HasFoundOne)
                        {
                            hasAchieved = false;
                            break;
                        }
                    }

                    if (hasAchieved)
                    {
                        DBAchievement.processAchievement(DBAchievementTQ.aJournalComplete_Item, true);
                    }
                }
            }
            else if (mContext == CONTEXT_ENTITY_HUNTING)
            {
                if (!DBAchievementTQ.aJournalComplete_Hunting.mHasBeenAchieved_ThisSession)
                {
                    //Do checks/calcs here since it's a pretty rare calling
                    bool hasAchieved = true;
                    // Walks the full entity database and skips entities not included in the
                    // hunting journal.
                    for (int i = 0; i < DBEntity.mTotal; i++)
                    {
                        if (!DBEntity.mData[i].mHuntingJournal_IncludedInHuntingJournal)
                        {
                            continue;
                        }
                        if (cFormulaManagerTQ.journal_EntityHunting_CalcCompletion(DBEntity.mData[i]) < 1f)
                        {
                            hasAchieved = false;
                            break;
                        }
                    }

                    if (hasAchieved)
                    {
                        DBAchievement.processAchievement(DBAchievementTQ.aJournalComplete_Hunting, true);
                    }
                }
            }
            else if (mContext == CONTEXT_FISHING)
            {
                if (!DBAchievementTQ.aJournalComplete_Fishing.mHasBeenAchieved_ThisSession)
                {
                    // The fishing scan is delegated to the fishing manager.
                    if (cFishingGameManager.fishingJournal_HaveAllEntriesBeenComplete_Slow())
                    {
                        DBAchievement.processAchievement(DBAchievementTQ.aJournalComplete_Fishing, true);
                    }
                }
            }
        }
    }

    void syncEntityHunting()
    {
        // Page count is total / 10 + 1: 25 entries give 3 pages.
        mPageSystem.setMaxPages((DBEntity.mHuntingJournal_OrderedEntityData_Total / mJournalData.Length) + 1);
        mPageSystem.setText();

        // First entry of the page: page 2 starts at entry 20 and covers 20 to 29.
        int startingIndex = mPageSystem.getCurrentPage() * mJournalData.Length;

        // Needs a controlling entity; unlike syncItemCollecting, there is no null guard here.
        cPlayerData playerData = mLinkedPlayer.mCurrentlyControllingEntity.mPlayerData;

        cEntityData e = null;
        for (int i = 0; i < mJournalData.Length; i++)
        {
            // getSafe_HuntingJournal returns null past the end, and that row is hidden.
            e = DBEntity.getSafe_HuntingJournal(startingIndex + i);
            if (e != null)
            {
                mJournalData[i].setActive(true);
                mJournalData[i].setValue(playerData, e, cFormulaManagerTQ.journal_EntityHunting_CalcCompletion(e));
            }
            else
            {
                mJournalData[i].setActive(false);
            }
        }

    }

    void syncCraft()
    {
        cRecipeData[] dataArray = null;
        // The call fills dataArray through ref with the recipes matching the skill filter (all of
        // them when the filter is null) and returns their count for the page total.
        mPageSystem.setMaxPages((DBRecipe.calcTotalRecipesRelatedToSkill(mContext_RelatedSkillFilter, ref dataArray) / mJournalData.Length) + 1);
        mPageSystem.setText();


        int startingIndex = mPageSystem.getCurrentPage() * mJournalData.Length;

        cRecipeData r;
        for (int i = 0; i < mJournalData.Length; i++)
        {
            r = null;
            if (dataArray != null)
            {
                r = (startingIndex + i < dataArray.Length) ? dataArray[startingIndex + i] : null;
            }
            if (r != null)
            {
                // A locked recipe gets an unlock request first; setValue then checks isLocked
                // again, so a recipe that the request unlocks is shown rather than masked.
                if (r.isLocked()) { cGameChanger.lock_RequestUnlock_ReturnTrueForUnlocked(r.mLock, mLinkedPlayer.mCurrentlyControllingEntity, false, false); }
                mJournalData[i].setActive(true);
                mJournalData[i].setValue(r, cFormulaManagerTQ.journal_Crafting_CalcCompletion(r));
            }
            else
            {
                mJournalData[i].setActive(false);
            }
        }

    }

    void syncFishing()
    {
        cItemData[] dataArray = cFishingGameManager.mFishingJournal_TotalFish_ItemDataArray;
        mPageSystem.setMaxPages((cFishingGameManager.mFishingJournal_TotalFish_ItemDataArray_Total / mJournalData.Length) + 1);
        mPageSystem.setText();


        int startingIndex = mPageSystem.getCurrentPage() * mJournalData.Length;


        for (int i = 0; i < mJournalData.Length; i++)
        {
            // Indices past the end of the fish array give null and hide the row.
            cItemData item = (startingIndex + i < dataArray.Length) ? dataArray[startingIndex + i] : null;
            if (item != null)
            {
                mJournalData[i].setActive(true);
                mJournalData[i].setValue_Fishing(item, cFormulaManagerTQ.journal_Fishing_CalcCompletion(item.mFishingData));
            }
            else
            {
                mJournalData[i].setActive(false);
            }
        }

    }

    void syncItemCollecting()
    {
        cItemData[] dataArray = DBItem.mItemArray_ItemCollecting_Journal;
        mPageSystem.setMaxPages((DBItem.mItemArray_ItemCollecting_Journal_TotalCount / mJournalData.Length) + 1);
        mPageSystem.setText();


        int startingIndex = mPageSystem.getCurrentPage() * mJournalData.Length;
        // Player data is looked up with null checks; a null value is passed on and handled in
        // setValue_ItemCollecting.
        cPlayerData playerData = (mLinkedPlayer != null && mLinkedPlayer.mCurrentlyControllingEntity != null) ? mLinkedPlayer.mCurrentlyControllingEntity.mPlayerData : null;


        for (int i = 0; i < mJournalData.Length; i++)
        {
            cItemData item = (startingIndex + i < dataArray.Length) ? dataArray[startingIndex + i] : null;
            if (item != null)
            {
                mJournalData[i].setActive(true);
                mJournalData[i].setValue_ItemCollecting(item, playerData);
            }
            else
            {
                mJournalData[i].setActive(false);
            }
        }

    }

    void syncAchievements()
    {
        // Ceiling division, so a partial last page counts and a full one adds nothing: 30
        // achievements give 3 pages, 31 give 4.
        mPageSystem.setMaxPages((DBAchievement.mTotal % mJournalData.Length == 0) 
            ? (DBAchievement.mTotal / mJournalData.Length)
            : ((DBAchievement.mTotal / mJournalData.Length) + 1));
        mPageSystem.setText();


        int startingIndex = mPageSystem.getCurrentPage() * mJournalData.Length;

        // Not read by the loop below, but it still requires a controlling entity.
        cPlayerData playerData = mLinkedPlayer.mCurrentlyControllingEntity.mPlayerData;

        cAchievementData a = null;
        for (int i = 0; i < mJournalData.Length; i++)
        {
            a = DBAchievement.getSafe(startingIndex + i);
            if (a != null)
            {
                mJournalData[i].setActive(true);
                mJournalData[i].setValue_Achievement(a);
            }
            else
            {
                mJournalData[i].setActive(false);
            }
        }

    }



    /// <summary>
    /// Joypad shoulder buttons turn the page first. Then come the close button, the page buttons
    /// and the rows; true means the click was consumed.
    /// </summary>
    public override bool button_HandleClick(cGUIButton bIn, cClickInfo clickInfoIn)
    {
        if (clickInfoIn.mJoypad != null)
        {
            if (clickInfoIn.mJoypad_L1)
            {
                mPageSystem.page_Change(-1, true);
                sync(false);
                // After a page turn the focused row may now be hidden, so the joypad looks for
                // another active button on this window.
                clickInfoIn.mJoypad.guiNav_LookForNewOnSameWindow_IfCurrentButtonIsNoLongerActive();
                return true;
            }
            if (clickInfoIn.mJoypad_R1)
            {
                mPageSystem.page_Change(1, true);
                sync(false);
                clickInfoIn.mJoypad.guiNav_LookForNewOnSameWindow_IfCurrentButtonIsNoLongerActive();
                return true;
            }
        }

        if (bIn == mButton_Close)
        {
            setActive(false, true);
            sfx_PlayGenericBack();
            return true;
        }
        if (mPageSystem.button_HandleClick(bIn))
        {
            sync(false);
            return true;
        }
        for (int i = 0; i < mJournalData.Length; i++)
        {
            if (mJournalData[i].mButton_Main == bIn)
            {
                // Only the recipe context acts on a row click, passing the row's linked recipe to
                // the player window; in other contexts the click is consumed with no effect.
                if (mContext == CONTEXT_CRAFT_CHOOSINGRECIPE)
                {
                    //Request from window_ingredientCrafting, similar to the pop-up ingredients window
                    mLinkedPlayer.mPlayerWindow.request_Recipe_SetChosen(mJournalData[i].mLinkedRecipeData);
                }
                return true;
            }
        }

        // Not one of this window's buttons.
        return false;

    }

    /// <summary>
    /// Back or cancel closes the window with the generic back sound.
    /// </summary>
    public override void button_HandleCancelOrBackRequest(cClickInfo clickInfoIn)
    {
        setActive(false, true);
        sfx_PlayGenericBack();
    }

    /// <summary>
    /// Joypad hover needs no handling in this window.
    /// </summary>
    public override void button_HandleNewHoverFromJoypad(cGUIButton bIn, Vector2 positionIn) { }
}
