/*
 * Runs one shared message box that shows either an OK button or a Yes and No pair. Every reqNew_
 * method goes through request. request initialises the window, links the player, stores the two
 * actions, sets the texts, shows the matching buttons and activates the window. A click or a
 * cancel closes the window, clearing the stored actions, and only then runs the chosen action, if
 * any. Awake stores the instance in mSpecificClassInstance so callers can reach it.
 */
using UnityEngine;
using TMPro;

/// <summary>
/// A critical message with OK, or a question with YES and NO. A new request replaces the one shown.
/// </summary>
public class cWindow_Message : cWindow
{
    public static cWindow_Message mSpecificClassInstance;

    public TextMeshProUGUI mText_Title;
    public TextMeshProUGUI mText_Main;
    public cGUIButton mButton_OK;
    public cGUIButton mButton_Yes;
    public cGUIButton mButton_No;

    [System.NonSerialized] public bool mIsYesNo;
    [System.NonSerialized] public cAction mAction_Yes;
    [System.NonSerialized] public cAction mAction_No;

    void Awake()
    {
        mOriginalLocalScale = transform.localScale;
        mSpecificClassInstance = this;
        mWindowType = WINDOWTYPE_CRITICAL;
    }

    void Start()
    {
        // A request made before the first frame stays shown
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
        Transform t = transform.Find("title");
        if (t) mText_Title = t.GetComponent<TextMeshProUGUI>();
        t = transform.Find("text");
        if (t) mText_Main = t.GetComponent<TextMeshProUGUI>();

        mButton_OK = button_CreateFromUIImageTransform(transform.Find("buttonOK"));
        mButton_Yes = button_CreateFromUIImageTransform(transform.Find("buttonYes"));
        mButton_No = button_CreateFromUIImageTransform(transform.Find("buttonNo"));
        // Labels are set once here; request only toggles which buttons are visible.
        mButton_OK.setText("OK");
        mButton_Yes.setText("Yes");
        mButton_No.setText("No");

        buttons_RecalcAllPixelSizes();

        joypad_CreateExtension(0);
        // Yes and No point to each other both left and right, so the joypad switches between them.
        // OK gets no neighbours.
        mButton_Yes.joypad_CreateExtension(0.8f, 0.6f).setL(mButton_No).setR(mButton_No);
        mButton_No.joypad_CreateExtension(0.8f, 0.6f).setL(mButton_Yes).setR(mButton_Yes);
    }

    public void reqNew_OK(cPlayer p, string textIn, string titleIn = "")
    {
        request(p, textIn, titleIn, false, null, null);
    }

    public void reqNew_OK_Error(cPlayer p, string textIn)
    {
        request(p, textIn, "Error", false, null, null);
    }

    public void reqNew_YES_NO(cPlayer p, string textIn, cAction yesIn, cAction noIn, string titleIn)
    {
        request(p, textIn, titleIn, true, yesIn, noIn);
    }

    void request(cPlayer p, string textIn, string titleIn, bool isYesNoIn, cAction yesIn, cAction noIn)
    {
        // Must run first, since it finds the text fields and buttons used below.
        fullyInit();
        setPlayer(p);
        mIsYesNo = isYesNoIn;
        // A new request overwrites the stored actions, so the actions of an earlier, unanswered
        // question never run.
        mAction_Yes = yesIn;
        mAction_No = noIn;

        // A null title or text shows as empty.
        if (mText_Title) mText_Title.text = titleIn ?? "";
        if (mText_Main) mText_Main.text = textIn ?? "";
        mButton_OK.setActive(!mIsYesNo);
        mButton_Yes.setActive(mIsYesNo);
        mButton_No.setActive(mIsYesNo);

        setActive(true, true);
    }

    public override cGUIButton joypad_GetDefaultButtonFromJoypadComeIntoScope(bool isFromADifferentWindow = false, bool forceFromJoypadReEnterGame = false)
    {
        // Joypad focus starts on Yes for a question and on OK for a message.
        return mIsYesNo ? mButton_Yes : mButton_OK;
    }

    void close(cAction actionIn)
    {
        // Closed first, so an action may open a new message
        mAction_Yes = null;
        mAction_No = null;
        setActive(false, true);
        // Runs last. Had it run before the fields were cleared, a request it made would lose its
        // new actions and be hidden at once.
        if (actionIn != null) actionIn.execute();
    }

    public override bool button_HandleClick(cGUIButton bIn, cClickInfo clickInfoIn)
    {
        if (bIn == mButton_OK)
        {
            // OK runs no action.
            close(null);
            return true;
        }
        if (bIn == mButton_Yes)
        {
            close(mAction_Yes);
            return true;
        }
        if (bIn == mButton_No)
        {
            // Of the three buttons, only No plays the back sound here.
            sfx_PlayGenericBack();
            close(mAction_No);
            return true;
        }
        return false;
    }

    public override void button_HandleCancelOrBackRequest(cClickInfo clickInfoIn)
    {
        sfx_PlayGenericBack();
        // Cancel on a question counts as No and runs its action. On a plain message it only
        // closes.
        close(mIsYesNo ? mAction_No : null);
    }
}
