/*
 * Lets the player set up a new character on the main menu. fullyInit finds named child objects and
 * makes each a button of the parent window. Clicks arrive through button_HandleClick, which cycles
 * a look or voice index, toggles a mode or starts name typing, then refreshes every label with
 * sync. While typing, updateManual adds the keyboard characters of each frame to the name, and
 * verify_CurrentValues checks that a name was entered.
 */
using UnityEngine;

/// <summary>
/// A game mode that is either on or off, shown on its button.
/// </summary>
public class cGUIModule_PlayerCreation_ModeToggle
{
    public cGUIButton mButton;
    public bool mIsOn;
    /// <summary>
    /// Text shown before the state, as in Hard Mode: On.
    /// </summary>
    public string mLabel;

    public cGUIModule_PlayerCreation_ModeToggle(cGUIButton buttonIn, string labelIn)
    {
        mButton = buttonIn;
        mLabel = labelIn;
    }

    public void sync()
    {
        if (mButton != null) mButton.setText(mLabel + ": " + (mIsOn ? "On" : "Off"));
    }
}

/// <summary>
/// Character creation on the main menu: the name (typed after clicking it), looks, voice and the
/// game modes of the new save.
/// </summary>
public class cGUIModule_PlayerCreation : MonoBehaviour
{
    /// <summary>
    /// Cycle sizes: each chosen index runs from 0 to its total minus one, then wraps to 0.
    /// </summary>
    public const int NAME_MAXLENGTH = 16;
    public const int HAIRTYPE_TOTAL = 4;
    public const int HAIRCOLOR_TOTAL = 6;
    public const int VOICE_TOTAL = 3;
    public const int SKINCOLOR_TOTAL = 4;

    public cWindow mParentWindow;
    public bool mIsActive;

    public cGUIButton mButton_Name;
    public cGUIButton mButton_HairType;
    public cGUIButton mButton_HairColor;
    public cGUIButton mButton_Voice;
    public cGUIButton mButton_SkinColor;
    public cGUIModule_PlayerCreation_ModeToggle mModeButton_HardMode;
    public cGUIModule_PlayerCreation_ModeToggle mModeButton_PermaDeath;
    public cGUIModule_PlayerCreation_ModeToggle mModeButton_SpeedRun;
    public cGUIModule_PlayerCreation_ModeToggle mModeButton_RogueLike;
    public cGUIButton mButton_EnterGame;

    //Chosen values
    public string mName = "";
    public bool mName_IsTyping;
    public int mHairType;
    public int mHairColor;
    public int mVoice;
    public int mSkinColor;

    public void fullyInit(cWindow windowIn)
    {
        mParentWindow = windowIn;
        mButton_Name = createButton("name");
        mButton_HairType = createButton("hairType");
        mButton_HairColor = createButton("hairColor");
        mButton_Voice = createButton("voice");
        mButton_SkinColor = createButton("skinColor");
        mModeButton_HardMode = new cGUIModule_PlayerCreation_ModeToggle(createButton("modeHard"), "Hard Mode");
        mModeButton_PermaDeath = new cGUIModule_PlayerCreation_ModeToggle(createButton("modePermaDeath"), "Perma-Death Mode");
        mModeButton_SpeedRun = new cGUIModule_PlayerCreation_ModeToggle(createButton("modeSpeedRun"), "Speedrun Mode");
        mModeButton_RogueLike = new cGUIModule_PlayerCreation_ModeToggle(createButton("modeRogueLike"), "Rogue-Like Mode");
        // reset must follow the toggles' creation because it writes their mIsOn; sync(null) then
        // shows the starting values.
        reset();
        sync(null);
    }

    cGUIButton createButton(string childNameIn)
    {
        Transform t = transform.Find(childNameIn);
        // Returns null when no child has that name; a found child becomes a button of the parent
        // window.
        if (!t) return null;
        return mParentWindow.button_CreateFromUIImageTransform(t);
    }

    public void setActive(bool valIn, bool immediateIn)
    {
        mIsActive = valIn;
        gameObject.SetActive(valIn);
        // Hiding the module also ends name typing, so keys pressed afterwards are not added.
        if (!valIn) mName_IsTyping = false;
    }

    public void setAboutToUse(cGUIButton enterButtonIn)
    {
        mButton_EnterGame = enterButtonIn;
        if (mButton_EnterGame != null) mButton_EnterGame.setText("Create Character");
    }

    public void reset()
    {
        mName = "";
        mName_IsTyping = false;
        mHairType = 0;
        mHairColor = 0;
        mVoice = 0;
        mSkinColor = 0;
        mModeButton_HardMode.mIsOn = false;
        mModeButton_PermaDeath.mIsOn = false;
        mModeButton_SpeedRun.mIsOn = false;
        mModeButton_RogueLike.mIsOn = false;
    }

    public void sync(object unusedIn)
    {
        if (mButton_Name == null) return;
        // The trailing underscore shows that typing is on.
        mButton_Name.setText("Name: " + mName + (mName_IsTyping ? "_" : ""));
        // Labels show each index plus one, so index 0 reads as 1.
        mButton_HairType.setText("Hair: " + (mHairType + 1));
        mButton_HairColor.setText("Hair Colour: " + (mHairColor + 1));
        mButton_Voice.setText("Voice: " + (mVoice + 1));
        mButton_SkinColor.setText("Skin: " + (mSkinColor + 1));
        mModeButton_HardMode.sync();
        mModeButton_PermaDeath.sync();
        mModeButton_SpeedRun.sync();
        mModeButton_RogueLike.sync();
    }

    public void updateManual()
    {
        if (!mIsActive || !mName_IsTyping) return;
        // Input.inputString holds the characters typed since the last frame, which can be several.
        string typed = Input.inputString;
        if (string.IsNullOrEmpty(typed)) return;

        foreach (char c in typed)
        {
            // Backspace removes the last character; on an empty name it does nothing.
            if (c == '\b')
            {
                if (mName.Length > 0) mName = mName.Substring(0, mName.Length - 1);
            }
            else if (c == '\n' || c == '\r')
            {
                // Enter or Return ends typing, and any characters after it in the same frame are
                // dropped.
                mName_IsTyping = false;
                break;
            }
            else if (!char.IsControl(c) && mName.Length < NAME_MAXLENGTH)
            {
                // Other control characters are ignored and characters past the limit are dropped,
                // so typing 20 letters keeps the first 16.
                mName += c;
            }
        }
        sync(null);
    }

    public bool button_HandleClick(cGUIButton bIn, cClickInfo clickInfoIn)
    {
        if (!mIsActive || bIn == null) return false;

        // Each look branch adds one and wraps, so hair type 3 becomes (3 + 1) % 4 = 0; an unknown
        // button returns false with typing and labels unchanged.
        if (bIn == mButton_Name)
        {
            mName_IsTyping = true;
        }
        else if (bIn == mButton_HairType) mHairType = (mHairType + 1) % HAIRTYPE_TOTAL;
        else if (bIn == mButton_HairColor) mHairColor = (mHairColor + 1) % HAIRCOLOR_TOTAL;
        else if (bIn == mButton_Voice) mVoice = (mVoice + 1) % VOICE_TOTAL;
        else if (bIn == mButton_SkinColor) mSkinColor = (mSkinColor + 1) % SKINCOLOR_TOTAL;
        else if (bIn == mModeButton_HardMode.mButton) mModeButton_HardMode.mIsOn = !mModeButton_HardMode.mIsOn;
        else if (bIn == mModeButton_PermaDeath.mButton) mModeButton_PermaDeath.mIsOn = !mModeButton_PermaDeath.mIsOn;
        else if (bIn == mModeButton_SpeedRun.mButton) mModeButton_SpeedRun.mIsOn = !mModeButton_SpeedRun.mIsOn;
        else if (bIn == mModeButton_RogueLike.mButton) mModeButton_RogueLike.mIsOn = !mModeButton_RogueLike.mIsOn;
        else return false;

        // Any other handled click stops name typing; clicking the name again keeps it on.
        if (bIn != mButton_Name) mName_IsTyping = false;
        sync(null);
        return true;
    }

    public bool verify_CurrentValues(ref string reasonOut)
    {
        // Trim makes a name of only spaces count as empty; reasonOut is written only on failure.
        if (mName.Trim().Length == 0)
        {
            reasonOut = "Please enter a name.";
            return false;
        }
        return true;
    }
}
