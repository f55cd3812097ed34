/*
 * Runs a gamepad remapping window that prompts the user for eighteen controls in turn. For each
 * control it records either a joypad button index or an axis name with its direction. The results
 * are written into a player's joypad device and saved to a binary file under the persistent data
 * path. Two static per-player collections hold these choices and outlive any one window instance:
 * mData_P1 is used for the main player and mData_P2 for any other target. request resets the
 * prompt and shows the window, and detectButtonPressAndAssign must then be called repeatedly; it
 * waits for the Update countdown and for all axes to read idle, stores the detected input and
 * advances. Presets fill a collection directly from per-platform layouts before applying, and
 * loadRemap reads the saved file at most once per run.
 */
using System;
using System.IO;
using UnityEngine;
using TMPro;
using UnityEngine.UI;


/// <summary>
/// One player's remap entries, held twice: as eighteen named fields and as the mGamepadButtonData
/// array. The prompt loop and the file reader work through the array, while detection_Apply_ and
/// the presets use the named fields. The array is built with a ref to each named field, and both
/// views must refer to the same entries for prompted choices to reach the device.
/// </summary>
[Serializable]
public class cWindow_GamepadRemap_PlayerCollection
{
	public cWindow_GamepadRemap_Sub mHighlight_A_GRS = new cWindow_GamepadRemap_Sub();
	public cWindow_GamepadRemap_Sub mHighlight_B_GRS = new cWindow_GamepadRemap_Sub();
	public cWindow_GamepadRemap_Sub mHighlight_X_GRS = new cWindow_GamepadRemap_Sub();
	public cWindow_GamepadRemap_Sub mHighlight_Y_GRS = new cWindow_GamepadRemap_Sub();
	public cWindow_GamepadRemap_Sub mHighlight_Start_GRS = new cWindow_GamepadRemap_Sub();
	public cWindow_GamepadRemap_Sub mHighlight_Select_GRS = new cWindow_GamepadRemap_Sub();
	public cWindow_GamepadRemap_Sub mHighlight_L1_GRS = new cWindow_GamepadRemap_Sub();
	public cWindow_GamepadRemap_Sub mHighlight_L2_GRS = new cWindow_GamepadRemap_Sub();
	public cWindow_GamepadRemap_Sub mHighlight_R1_GRS = new cWindow_GamepadRemap_Sub();
	public cWindow_GamepadRemap_Sub mHighlight_R2_GRS = new cWindow_GamepadRemap_Sub();
	public cWindow_GamepadRemap_Sub mHighlight_DPadU_GRS = new cWindow_GamepadRemap_Sub();
	public cWindow_GamepadRemap_Sub mHighlight_DPadD_GRS = new cWindow_GamepadRemap_Sub();
	public cWindow_GamepadRemap_Sub mHighlight_DPadL_GRS = new cWindow_GamepadRemap_Sub();
	public cWindow_GamepadRemap_Sub mHighlight_DPadR_GRS = new cWindow_GamepadRemap_Sub();
	public cWindow_GamepadRemap_Sub mHighlight_StickL_H_GRS = new cWindow_GamepadRemap_Sub();
	public cWindow_GamepadRemap_Sub mHighlight_StickL_V_GRS = new cWindow_GamepadRemap_Sub();
	public cWindow_GamepadRemap_Sub mHighlight_StickR_H_GRS = new cWindow_GamepadRemap_Sub();
	public cWindow_GamepadRemap_Sub mHighlight_StickR_V_GRS = new cWindow_GamepadRemap_Sub();

	/// <summary>
	/// Prompt order as built in fullyInit: A, B, X, Y, Start, Select, L1, L2, R1, R2, the four
	/// D-pad directions, then the four stick axes. mCurrentlyAssigningIndex indexes into it, and
	/// the save file writes entries in this same order.
	/// </summary>
	public cWindow_GamepadRemap_Sub[] mGamepadButtonData;
}


public class cWindow_GamepadRemap : cWindow
{
	/// <summary>
	/// Seconds of input lockout right after the window opens; counted down in Update.
	/// </summary>
	public const float DEF_DELAY_FIRST = 0.5f;
	/// <summary>
	/// Shorter lockout applied after each assignment or skip, so one press is not taken for the
	/// next prompt as well.
	/// </summary>
	public const float DEF_DELAY_SECOND = 0.2f;

	public cGUIButton mButton_Close;
	public Transform mT_Button_Close;
	public cGUIButton mButton_Skip;
	public Transform mT_Button_Skip;
	public cGUIButton mButton_Preset_PS4;
	public Transform mT_Button_Preset_PS4;
	public cGUIButton mButton_Preset_XboxOne;
	public Transform mT_Button_Preset_XboxOne;

	public TextMeshProUGUI mTextMain;
	public cGUIModule_CanvasGroupFader mTextMain_CanvasFader;
	public GameObject mGameObject_Presets;

	// Used for highlighting current button selected.
	public Image mHighlight_A;
	public Image mHighlight_B;
	public Image mHighlight_X;
	public Image mHighlight_Y;
	public Image mHighlight_L1;
	public Image mHighlight_L2;
	public Image mHighlight_R1;
	public Image mHighlight_R2;
	public Image mHighlight_Start;
	public Image mHighlight_Select;
	public Image mHighlight_DPadU;
	public Image mHighlight_DPadD;
	public Image mHighlight_DPadL;
	public Image mHighlight_DPadR;
	public Image mHighlight_StickL_H;
	public Image mHighlight_StickL_V;
	public Image mHighlight_StickR_H;
	public Image mHighlight_StickR_V;
	
	/// <summary>
	/// Static so mappings survive the window being destroyed and recreated. Methods pick P1 when
	/// the target player isMainPlayer, otherwise P2.
	/// </summary>
	public static cWindow_GamepadRemap_PlayerCollection mData_P1;
	public static cWindow_GamepadRemap_PlayerCollection mData_P2;
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, but only if it still points at the instance being
	/// destroyed. isRemapping and detectButtonPressAndAssign read it.
	/// </summary>
	public static cWindow_GamepadRemap mSpecificClassInstance;

	[NonSerialized]
	public cPlayer mTargetPlayer;
	[NonSerialized]
	public int mCurrentlyAssigningIndex = 0;
	[NonSerialized]
	public float mDelaySinceActiveBeforeAcceptingClicks = DEF_DELAY_FIRST;
	[NonSerialized]
	public bool mIgnoreAllUntilAxisCleared = true;

	[NonSerialized]
	static private bool mHasAttemptedToLoadedAUserSetting = false;
	[NonSerialized]
	public static bool mHasLoadedAUserSetting = false;


	/// <summary>
	/// Registers this instance as the shared one and marks the window as critical before any other
	/// script's Start can query it.
	/// </summary>
	private void Awake()
	{
		mOriginalLocalScale = transform.localScale;
		mSpecificClassInstance = this;
		mWindowType = WINDOWTYPE_CRITICAL;
	}

	private void Start()
	{
		// The window starts hidden; request is what shows it.
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Runs only once per instance, guarded by mHasFullyInit. It positions the window, creates the
	/// backdrop and buttons, and makes sure both player collections exist. Several methods call it
	/// first, because they dereference mData_P1 or mData_P2.
	/// </summary>
	public override void fullyInit()
	{
		if (mHasFullyInit) return;
		mHasFullyInit = true;

		mPositionAnchorX = 0.5f;
		mPositionAnchorY = 0.45f;
		windowPosition_Set();

		backdrop_Create(transform.Find("backdrop"));
		mButton_Close = button_CreateFromUIImageTransform(mT_Button_Close);
		mButton_Skip = button_CreateFromUIImageTransform(mT_Button_Skip);
		mButton_Preset_PS4 = button_CreateFromUIImageTransform(mT_Button_Preset_PS4);
		mButton_Preset_XboxOne = button_CreateFromUIImageTransform(mT_Button_Preset_XboxOne);
		// The first instance to initialise creates each collection, bound to its own highlight
		// images. A later instance finds the static collection already filled and only rebinds the
		// highlight images to its own, so highlights show on the window that is currently open.
		if (mData_P1 == null)
		{
			mData_P1 = new cWindow_GamepadRemap_PlayerCollection();
			mData_P1.mGamepadButtonData = new cWindow_GamepadRemap_Sub[] {
				new cWindow_GamepadRemap_Sub(mHighlight_A, "A", ref mData_P1.mHighlight_A_GRS, false),
				new cWindow_GamepadRemap_Sub(mHighlight_B, "B", ref mData_P1.mHighlight_B_GRS, false),
				new cWindow_GamepadRemap_Sub(mHighlight_X, "X", ref mData_P1.mHighlight_X_GRS, false),
				new cWindow_GamepadRemap_Sub(mHighlight_Y, "Y", ref mData_P1.mHighlight_Y_GRS, false),
				new cWindow_GamepadRemap_Sub(mHighlight_Start, "Start", ref mData_P1.mHighlight_Start_GRS, false),
				new cWindow_GamepadRemap_Sub(mHighlight_Select, "Select", ref mData_P1.mHighlight_Select_GRS, false),
				new cWindow_GamepadRemap_Sub(mHighlight_L1, "L1", ref mData_P1.mHighlight_L1_GRS, false),
				new cWindow_GamepadRemap_Sub(mHighlight_L2, "L2", ref mData_P1.mHighlight_L2_GRS, false),
				new cWindow_GamepadRemap_Sub(mHighlight_R1, "R1", ref mData_P1.mHighlight_R1_GRS, false),
				new cWindow_GamepadRemap_Sub(mHighlight_R2, "R2", ref mData_P1.mHighlight_R2_GRS, false),
				new cWindow_GamepadRemap_Sub(mHighlight_DPadU, "D-pad Up", ref mData_P1.mHighlight_DPadU_GRS, false),
				new cWindow_GamepadRemap_Sub(mHighlight_DPadD, "D-pad Down", ref mData_P1.mHighlight_DPadD_GRS, false),
				new cWindow_GamepadRemap_Sub(mHighlight_DPadL, "D-pad Left", ref mData_P1.mHighlight_DPadL_GRS, false),
				new cWindow_GamepadRemap_Sub(mHighlight_DPadR, "D-pad Right", ref mData_P1.mHighlight_DPadR_GRS, false),
				new cWindow_GamepadRemap_Sub(mHighlight_StickL_H, "Left stick - Horizontal", ref mData_P1.mHighlight_StickL_H_GRS, true),
				new cWindow_GamepadRemap_Sub(mHighlight_StickL_V, "Left stick - Vertical", ref mData_P1.mHighlight_StickL_V_GRS, true),
				new cWindow_GamepadRemap_Sub(mHighlight_StickR_H, "Right stick - Horizontal", ref mData_P1.mHighlight_StickR_H_GRS, true),
				new cWindow_GamepadRemap_Sub(mHighlight_StickR_V, "Right stick - Vertical", ref mData_P1.mHighlight_StickR_V_GRS, true),
			};
		}
		else
		{
			// Only mHighlight is replaced here; the recorded mappings in the existing entries are
			// kept.
			mData_P1.mHighlight_A_GRS.mHighlight = mHighlight_A;
			mData_P1.mHighlight_B_GRS.mHighlight = mHighlight_B;
			mData_P1.mHighlight_X_GRS.mHighlight = mHighlight_X;
			mData_P1.mHighlight_Y_GRS.mHighlight = mHighlight_Y;
			mData_P1.mHighlight_Start_GRS.mHighlight = mHighlight_Start;
			mData_P1.mHighlight_Select_GRS.mHighlight = mHighlight_Select;
			mData_P1.mHighlight_L1_GRS.mHighlight = mHighlight_L1;
			mData_P1.mHighlight_L2_GRS.mHighlight = mHighlight_L2;
			mData_P1.mHighlight_R1_GRS.mHighlight = mHighlight_R1;
			mData_P1.mHighlight_R2_GRS.mHighlight = mHighlight_R2;
			mData_P1.mHighlight_DPadU_GRS.mHighlight = mHighlight_DPadU;
			mData_P1.mHighlight_DPadD_GRS.mHighlight = mHighlight_DPadD;
			mData_P1.mHighlight_DPadL_GRS.mHighlight = mHighlight_DPadL;
			mData_P1.mHighlight_DPadR_GRS.mHighlight = mHighlight_DPadR;
			mData_P1.mHighlight_StickL_H_GRS.mHighlight = mHighlight_StickL_H;
			mData_P1.mHighlight_StickL_V_GRS.mHighlight = mHighlight_StickL_V;
			mData_P1.mHighlight_StickR_H_GRS.mHighlight = mHighlight_StickR_H;
			mData_P1.mHighlight_StickR_V_GRS.mHighlight = mHighlight_StickR_V;
		}
		if (mData_P2 == null)
		{
			mData_P2 = new cWindow_GamepadRemap_PlayerCollection();
			mData_P2.mGamepadButtonData = new cWindow_GamepadRemap_Sub[] {
				new cWindow_GamepadRemap_Sub(mHighlight_A, "A", ref mData_P2.mHighlight_A_GRS, false),
				new cWindow_GamepadRemap_Sub(mHighlight_B, "B", ref mData_P2.mHighlight_B_GRS, false),
				new cWindow_GamepadRemap_Sub(mHighlight_X, "X", ref mData_P2.mHighlight_X_GRS, false),
				new cWindow_GamepadRemap_Sub(mHighlight_Y, "Y", ref mData_P2.mHighlight_Y_GRS, false),
				new cWindow_GamepadRemap_Sub(mHighlight_Start, "Start", ref mData_P2.mHighlight_Start_GRS, false),
				new cWindow_GamepadRemap_Sub(mHighlight_Select, "Select", ref mData_P2.mHighlight_Select_GRS, false),
				new cWindow_GamepadRemap_Sub(mHighlight_L1, "L1", ref mData_P2.mHighlight_L1_GRS, false),
				new cWindow_GamepadRemap_Sub(mHighlight_L2, "L2", ref mData_P2.mHighlight_L2_GRS, false),
				new cWindow_GamepadRemap_Sub(mHighlight_R1, "R1", ref mData_P2.mHighlight_R1_GRS, false),
				new cWindow_GamepadRemap_Sub(mHighlight_R2, "R2", ref mData_P2.mHighlight_R2_GRS, false),
				new cWindow_GamepadRemap_Sub(mHighlight_DPadU, "D-pad Up", ref mData_P2.mHighlight_DPadU_GRS, false),
				new cWindow_GamepadRemap_Sub(mHighlight_DPadD, "D-pad Down", ref mData_P2.mHighlight_DPadD_GRS, false),
				new cWindow_GamepadRemap_Sub(mHighlight_DPadL, "D-pad Left", ref mData_P2.mHighlight_DPadL_GRS, false),
				new cWindow_GamepadRemap_Sub(mHighlight_DPadR, "D-pad Right", ref mData_P2.mHighlight_DPadR_GRS, false),
				new cWindow_GamepadRemap_Sub(mHighlight_StickL_H, "Left stick - Horizontal", ref mData_P2.mHighlight_StickL_H_GRS, true),
				new cWindow_GamepadRemap_Sub(mHighlight_StickL_V, "Left stick - Vertical", ref mData_P2.mHighlight_StickL_V_GRS, true),
				new cWindow_GamepadRemap_Sub(mHighlight_StickR_H, "Right stick - Horizontal", ref mData_P2.mHighlight_StickR_H_GRS, true),
				new cWindow_GamepadRemap_Sub(mHighlight_StickR_V, "Right stick - Vertical", ref mData_P2.mHighlight_StickR_V_GRS, true),
			};
		}
		else
		{
			mData_P2.mHighlight_A_GRS.mHighlight = mHighlight_A;
			mData_P2.mHighlight_B_GRS.mHighlight = mHighlight_B;
			mData_P2.mHighlight_X_GRS.mHighlight = mHighlight_X;
			mData_P2.mHighlight_Y_GRS.mHighlight = mHighlight_Y;
			mData_P2.mHighlight_Start_GRS.mHighlight = mHighlight_Start;
			mData_P2.mHighlight_Select_GRS.mHighlight = mHighlight_Select;
			mData_P2.mHighlight_L1_GRS.mHighlight = mHighlight_L1;
			mData_P2.mHighlight_L2_GRS.mHighlight = mHighlight_L2;
			mData_P2.mHighlight_R1_GRS.mHighlight = mHighlight_R1;
			mData_P2.mHighlight_R2_GRS.mHighlight = mHighlight_R2;
			mData_P2.mHighlight_DPadU_GRS.mHighlight = mHighlight_DPadU;
			mData_P2.mHighlight_DPadD_GRS.mHighlight = mHighlight_DPadD;
			mData_P2.mHighlight_DPadL_GRS.mHighlight = mHighlight_DPadL;
			mData_P2.mHighlight_DPadR_GRS.mHighlight = mHighlight_DPadR;
			mData_P2.mHighlight_StickL_H_GRS.mHighlight = mHighlight_StickL_H;
			mData_P2.mHighlight_StickL_V_GRS.mHighlight = mHighlight_StickL_V;
			mData_P2.mHighlight_StickR_H_GRS.mHighlight = mHighlight_StickR_H;
			mData_P2.mHighlight_StickR_V_GRS.mHighlight = mHighlight_StickR_V;
		}
		buttons_RecalcAllPixelSizes();
		// On Nvidia Shield every button is hidden, matching detection_Apply_FromJoined, which
		// refuses to apply there.
		if (cUtil.isNvidiaShield())
		{
			if (mButton_Preset_PS4 != null) mButton_Preset_PS4.setActive(false);
			if (mButton_Preset_XboxOne != null) mButton_Preset_XboxOne.setActive(false);
			if (mButton_Close != null) mButton_Close.setActive(false);
			if (mButton_Skip != null) mButton_Skip.setActive(false);
		}

		if (mGameObject_Presets != null)
		{
			// The preset row is shown only on PC or Android; on other platforms it is hidden.
			mGameObject_Presets.SetActive(cUtil.isPC() || cUtil.isAndroid());
		}
	}

	static public string getPath()
	{ 
		// The trailing slash lets callers append a file name directly.
		return Application.persistentDataPath + "/"; 
	}

	/// <summary>
	/// Order matters. fullyInit must come before setAllHighlightsInactive and sync, since both read
	/// the collections. resetDelay(true) gives the 0.5 second lockout, and sync shows the first
	/// prompt ("Press 'A'").
	/// </summary>
	public void request(cPlayer controllingPlayer, cPlayer targetPlayer)
	{
		mLinkedPlayer = controllingPlayer;
		mTargetPlayer = targetPlayer;
		fullyInit();
		mCurrentlyAssigningIndex = 0;
		setAllHighlightsInactive();
		resetDelay(true);
		setActive(true);
		sync();
	}

	/// <summary>
	/// Walks only mData_P1's entries. fullyInit must have run first, or mData_P1 is null and this
	/// throws.
	/// </summary>
	public void setAllHighlightsInactive()
	{
		for (int i = 0; i < mData_P1.mGamepadButtonData.Length; i++)
		{
			mData_P1.mGamepadButtonData[i].setActive(false);
		}
	}

	/// <summary>
	/// For example, resetDelay(true) sets 0.5 seconds and resetDelay(false) sets 0.2. Either way
	/// the axis-clear wait is re-armed.
	/// </summary>
	public void resetDelay(bool justStarted)
	{
		mDelaySinceActiveBeforeAcceptingClicks = (justStarted ? DEF_DELAY_FIRST : DEF_DELAY_SECOND);
		mIgnoreAllUntilAxisCleared = true;
	}

	/// <summary>
	/// Returns false when no instance is registered, so callers need not check for the window
	/// themselves.
	/// </summary>
	static public bool isRemapping()
	{
		if (mSpecificClassInstance != null)
		{
			return mSpecificClassInstance.mIsActive;
		}
		return false;
	}


	private void OnDestroy()
	{
		if (mSpecificClassInstance == this)
			mSpecificClassInstance = null;
	}

	/// <summary>
	/// Keeps the game timer paused for as long as the window is active; onDeactivated lifts this
	/// pause condition.
	/// </summary>
	public override void onActivated()
	{
		cGameTimer.setPauseCondition(cGameTimer.PAUSECONDITION_GUI_CONTROLLER_REMAPPING, true);
	}

	public override void onDeactivated()
	{
		cGameTimer.setPauseCondition(cGameTimer.PAUSECONDITION_GUI_CONTROLLER_REMAPPING, false);
	}

	/// <summary>
	/// Does nothing during the lockout or once every entry is assigned. The first call that finds
	/// no axis held only clears mIgnoreAllUntilAxisCleared. Later calls record a button, an axis,
	/// or both, and advance only when something was recorded.
	/// </summary>
	public void detectButtonPressAndAssign(int joypadIndexIn)
	{
		// Reads the countdown through the shared instance rather than this one.
		if (mSpecificClassInstance.mDelaySinceActiveBeforeAcceptingClicks > 0) return;
		if (mCurrentlyAssigningIndex >= mData_P1.mGamepadButtonData.Length)
		{
			return;
		}
		// Writes go to the target player's collection, but the bounds check above uses mData_P1's
		// length; both collections are built with eighteen entries.
		cWindow_GamepadRemap_PlayerCollection pcToApplyTo = (mTargetPlayer.isMainPlayer() ? mData_P1 : mData_P2);
		if (mIgnoreAllUntilAxisCleared)
		{
			string axisNameTemp;
			bool axisIsPositiveTemp = false;
			if (cInputManagerButton.getAxis_ForDetection(out axisNameTemp, out axisIsPositiveTemp, true) == false)
			{
				mIgnoreAllUntilAxisCleared = false;
			}
			else
			{
				cUtil.log("attempting to clear but.. something isn't dead! axisNameTemp=" + axisNameTemp + ", value=" + Input.GetAxisRaw(axisNameTemp), true);
			}
			// Returns even when the axes have just cleared, so input is read no earlier than the
			// next call.
			return;
		}
		bool hasAssigned = false;
		// Handling the button on the joypad.
		if (pcToApplyTo.mGamepadButtonData[mCurrentlyAssigningIndex].mOnlyAllowAxis == false)
		{
			int keyIndex;
			if (cInputManagerButton.getHardcodedJoypadBools_ForDetection(joypadIndexIn, out keyIndex))
			{
				cUtil.log("Key assigned! Index=" + keyIndex);
				pcToApplyTo.mGamepadButtonData[mCurrentlyAssigningIndex].setAsKeyCodeIndex(keyIndex);
				hasAssigned = true;
			}
		}

		string axisName;
		bool axiIsPositive;
		// This check runs even after a button was stored. If the same call also sees an axis,
		// setAsAxis overwrites the button on the same entry.
		if (cInputManagerButton.getAxis_ForDetection(out axisName, out axiIsPositive, false))
		{
			cUtil.log("Axis assigned! Axis Name=" + axisName + ", isPositive=" + axiIsPositive);
			pcToApplyTo.mGamepadButtonData[mCurrentlyAssigningIndex].setAsAxis(axisName, axiIsPositive);
			hasAssigned = true;
		}

		// Nothing detected leaves the index unchanged, and the same prompt waits for the next
		// call.
		if (hasAssigned)
		{
			detectButtonPressAndAssign_SetToNext();
		}
	}

	/// <summary>
	/// Moves to the next entry with the 0.2 second lockout and shows its prompt. After the
	/// eighteenth entry sync shows "Please wait...", and the mapping is applied to mTargetPlayer,
	/// which also closes the window. The Skip button uses this path too.
	/// </summary>
	public void detectButtonPressAndAssign_SetToNext()
	{
		mCurrentlyAssigningIndex += 1;
		resetDelay(false);
		sync();

		if (mCurrentlyAssigningIndex >= mData_P1.mGamepadButtonData.Length)
		{
			cUtil.log("Complete!");
			detection_Apply_(mTargetPlayer);
		}
	}

	/// <summary>
	/// Used when a player joins. On Nvidia Shield it returns without touching the device or the
	/// file.
	/// </summary>
	public void detection_Apply_FromJoined(cPlayer p)
	{
		if (cUtil.isNvidiaShield())
		{
			// Can't remap on shield.
			return;
		}

		detection_Apply_(p);
	}
	/// <summary>
	/// Writes the player's collection into the resolved device: buttons first, then the four
	/// movement and combat axes, then saves the file. If no device can be resolved, only the save
	/// happens. With a null player nothing is written, yet the loaded flag is still set and the
	/// window still closes.
	/// </summary>
	public void detection_Apply_(cPlayer p)
	{
		if (p != null)
		{
			cJoypadDevice jd = resolveJoypadDevice(p);
			cWindow_GamepadRemap_PlayerCollection pcToApplyTo = (p.isMainPlayer() ? mData_P1 : mData_P2);
			cUtil.log("Applying controls to player=" + (p.isMainPlayer() ? "Main" : "p2"));
			if (jd != null)
			{
				// First pass for just buttons.
				detection_Apply_Sub(jd, jd.mButton_Cross, pcToApplyTo.mHighlight_A_GRS);
				detection_Apply_Sub(jd, jd.mButton_Circle, pcToApplyTo.mHighlight_B_GRS);
				detection_Apply_Sub(jd, jd.mButton_Square, pcToApplyTo.mHighlight_X_GRS);
				detection_Apply_Sub(jd, jd.mButton_Triangle, pcToApplyTo.mHighlight_Y_GRS);
				detection_Apply_Sub(jd, jd.mButton_L1_, pcToApplyTo.mHighlight_L1_GRS);
				detection_Apply_Sub(jd, jd.mButton_L2_, pcToApplyTo.mHighlight_L2_GRS);
				detection_Apply_Sub(jd, jd.mButton_R1_, pcToApplyTo.mHighlight_R1_GRS);
				detection_Apply_Sub(jd, jd.mButton_R2_, pcToApplyTo.mHighlight_R2_GRS);
				detection_Apply_Sub(jd, jd.mButton_Start, pcToApplyTo.mHighlight_Start_GRS);
				detection_Apply_Sub(jd, jd.mButton_Select, pcToApplyTo.mHighlight_Select_GRS);
				detection_Apply_Sub(jd, jd.mButton_DPad_U, pcToApplyTo.mHighlight_DPadU_GRS, cInputManagerButton.UPDATETYPE_DPAD_POSITIVE, cInputManagerButton.UPDATETYPE_DPAD_NEGATIVE);
				detection_Apply_Sub(jd, jd.mButton_DPad_D, pcToApplyTo.mHighlight_DPadD_GRS, cInputManagerButton.UPDATETYPE_DPAD_POSITIVE, cInputManagerButton.UPDATETYPE_DPAD_NEGATIVE);
				detection_Apply_Sub(jd, jd.mButton_DPad_L, pcToApplyTo.mHighlight_DPadL_GRS, cInputManagerButton.UPDATETYPE_DPAD_POSITIVE, cInputManagerButton.UPDATETYPE_DPAD_NEGATIVE);
				detection_Apply_Sub(jd, jd.mButton_DPad_R, pcToApplyTo.mHighlight_DPadR_GRS, cInputManagerButton.UPDATETYPE_DPAD_POSITIVE, cInputManagerButton.UPDATETYPE_DPAD_NEGATIVE);
				detection_Apply_Sub(jd, jd.mButton_Analog_GUINAV_U, pcToApplyTo.mHighlight_StickL_V_GRS, cInputManagerButton.UPDATETYPE_STICK_POSITIVE, cInputManagerButton.UPDATETYPE_STICK_NEGATIVE);
				detection_Apply_Sub(jd, jd.mButton_Analog_GUINAV_D, pcToApplyTo.mHighlight_StickL_V_GRS, cInputManagerButton.UPDATETYPE_STICK_NEGATIVE, cInputManagerButton.UPDATETYPE_STICK_POSITIVE);
				detection_Apply_Sub(jd, jd.mButton_Analog_GUINAV_L, pcToApplyTo.mHighlight_StickL_H_GRS, cInputManagerButton.UPDATETYPE_STICK_NEGATIVE, cInputManagerButton.UPDATETYPE_STICK_POSITIVE);
				detection_Apply_Sub(jd, jd.mButton_Analog_GUINAV_R, pcToApplyTo.mHighlight_StickL_H_GRS, cInputManagerButton.UPDATETYPE_STICK_POSITIVE, cInputManagerButton.UPDATETYPE_STICK_NEGATIVE);

				// Second pass for axis buttons.
				detection_Apply_Sub(jd, ref jd.mAxisName_MovementX, ref jd.mAxisSignMult_MovementX, pcToApplyTo.mHighlight_StickL_H_GRS);
				detection_Apply_Sub(jd, ref jd.mAxisName_MovementY, ref jd.mAxisSignMult_MovementY, pcToApplyTo.mHighlight_StickL_V_GRS);
				detection_Apply_Sub(jd, ref jd.mAxisName_CombatX, ref jd.mAxisSignMult_CombatX, pcToApplyTo.mHighlight_StickR_H_GRS);
				detection_Apply_Sub(jd, ref jd.mAxisName_CombatY, ref jd.mAxisSignMult_CombatY, pcToApplyTo.mHighlight_StickR_V_GRS);
			}

			// The save result is not checked; a failed save is only logged inside
			// saveDefaultControllerMapping.
			saveDefaultControllerMapping();
		}
		mHasLoadedAUserSetting = true;
		setActive(false);
	}

	/// <summary>
	/// Checks the three mapping kinds in order: empty, then key button, then axis. Calls that keep
	/// the default arguments (the face, shoulder, Start and Select buttons) get
	/// UPDATETYPE_AXIS_POSITIVE for any axis, whichever direction was recorded.
	/// </summary>
	public void detection_Apply_Sub(cJoypadDevice jd, cInputManagerButton b, cWindow_GamepadRemap_Sub grs, int updateTypeOverride=cInputManagerButton.UPDATETYPE_AXIS_POSITIVE, int updateTypeOverride_IfNeg=-1)
	{
		if (grs.mResolvedIsEmpty)
		{
			b.setMapping_AsEmpty();
		}
		else if (grs.mResolvedIsKeyButton)
		{
			b.setMapping_AsKeyIndex(grs.mResolvedButtonIndex);
		}
		else
		{
			// When the input points the positive way, or no separate negative override is given,
			// updateTypeOverride is used. Only a negative axis with an override switches to
			// updateTypeOverride_IfNeg, so the D-pad calls pass the D-pad positive and negative
			// types and the stick calls pass the stick types in either order.
			b.setMapping_AsAxis(detection_Apply_ReplaceJoypadIndex(grs.mResolvedAxisName, jd), (grs.mResolvedAxis_IsPositive || updateTypeOverride_IfNeg < 0) ? updateTypeOverride : updateTypeOverride_IfNeg);
		}
	}

	/// <summary>
	/// An empty entry gives the axis name "NULL" and sign 1. Otherwise the sign is 1 for a positive
	/// axis and -1 for a negative one, and the axis name gets this device's pad number.
	/// </summary>
	public void detection_Apply_Sub(cJoypadDevice jd, ref string axisName, ref float signMult, cWindow_GamepadRemap_Sub grs)
	{
		if (grs.mResolvedIsEmpty)
		{
			axisName = "NULL";
			signMult = 1;
		}
		else
		{
			axisName = detection_Apply_ReplaceJoypadIndex(grs.mResolvedAxisName, jd);
			signMult = (grs.mResolvedAxis_IsPositive ? 1 : -1);
		}
	}

	/// <summary>
	/// Rewrites the pad number inside a stored axis name so that it matches this device's one-based
	/// index. This lets a mapping recorded or preset under one pad number drive the pad actually
	/// assigned.
	/// </summary>
	public string detection_Apply_ReplaceJoypadIndex(string nameIn, cJoypadDevice jd)
	{
		// Each single-digit segment "_d_" is turned into the device number. With mJoypadIndexID 1,
		// "JoypadCore_1_Axis_6" becomes "JoypadCore_2_Axis_6". "_Axis_6" has no digit between
		// underscores, so it is left alone.
		if (nameIn.StartsWith("JoypadCore_"))
		{
			// Replace hard coded numbers, because sometimes we have the offset!
			string constructedText_ = "_" + (jd.mJoypadIndexID + 1) + "_";
			nameIn = nameIn.Replace("_1_", constructedText_);
			nameIn = nameIn.Replace("_2_", constructedText_);
			nameIn = nameIn.Replace("_3_", constructedText_);
			nameIn = nameIn.Replace("_4_", constructedText_);
			nameIn = nameIn.Replace("_5_", constructedText_);
			nameIn = nameIn.Replace("_6_", constructedText_);
			nameIn = nameIn.Replace("_7_", constructedText_);
			nameIn = nameIn.Replace("_8_", constructedText_);
			nameIn = nameIn.Replace("_9_", constructedText_);
			nameIn = nameIn.Replace("_0_", constructedText_);
		}
		else
		{
			// Any other name has its first digit, the pad number, replaced by the first character
			// of the one-based pad number; the axis digits after it stay. With mJoypadIndexID 0
			// and a name of "Joy2Axis3", this gives "Joy1Axis3". An index of 9 or more keeps only
			// the leading digit, so index 11 writes '1'.
			char constructedChar_ = (jd.mJoypadIndexID + 1).ToString()[0];
			int padDigitIndex_ = nameIn.IndexOfAny("0123456789".ToCharArray());
			if (padDigitIndex_ >= 0)
			{
				nameIn = nameIn.Substring(0, padDigitIndex_) + constructedChar_ + nameIn.Substring(padDigitIndex_ + 1);
			}
		}
		return nameIn;
	}

	/// <summary>
	/// If the player has no device yet, claims the first detected device that no player owns. It
	/// then returns whatever device the player's wrapper holds, which is null when no free detected
	/// device was found.
	/// </summary>
	static public cJoypadDevice resolveJoypadDevice(cPlayer p)
	{
		if (p.mInputManager_Mem.mJoypadWrapper.mJoypadDevice == null)
		{
			for (int i = 0; i < cJoypadDeviceAssigner.mJoypadDeviceArray.Length; i++)
			{
				if (cJoypadDeviceAssigner.mJoypadDeviceArray[i].mIsActive_HasBeenDetected &&
					cJoypadDeviceAssigner.mJoypadDeviceArray[i].mAssignedPlayer == null)
				{
					cJoypadDeviceAssigner.setJoypad_BeingUsed(cJoypadDeviceAssigner.mJoypadDeviceArray[i], p);
					break;
				}
			}
		}
		return p.mInputManager_Mem.mJoypadWrapper.mJoypadDevice;
	}
	
	/// <summary>
	/// With no device, shows an error to the main player and closes. Otherwise fills every entry
	/// from a fixed layout for Android, Linux or any other platform, applies it, and closes.
	/// offsetP1_ is the one-based pad number used to build names like "JoypadCore_1_Axis_6", which
	/// detection_Apply_ rewrites again for the device.
	/// </summary>
	public void presetSetup_PS4(cPlayer p)
	{
		cJoypadDevice jd = resolveJoypadDevice(p);
		if (jd == null)
		{
			cWindow_Message.mSpecificClassInstance.reqNew_OK_Error(cPlayer.getMainPlayer(), cLanguage.GAMEPAD_NOJOYPADFOUND);
			setActive(false);
			return;
		}

		cWindow_GamepadRemap_PlayerCollection pcToApplyTo = (p.isMainPlayer() ? mData_P1 : mData_P2);

		if (cUtil.isAndroid())
		{
			int offsetP1_ = jd.mJoypadIndexID + 1;
			
			// Buttons
			pcToApplyTo.mHighlight_A_GRS.setAsKeyCodeIndex(1);
			pcToApplyTo.mHighlight_B_GRS.setAsKeyCodeIndex(13);
			pcToApplyTo.mHighlight_X_GRS.setAsKeyCodeIndex(0);
			pcToApplyTo.mHighlight_Y_GRS.setAsKeyCodeIndex(2);
			pcToApplyTo.mHighlight_L1_GRS.setAsKeyCodeIndex(3);
			pcToApplyTo.mHighlight_L2_GRS.setAsKeyCodeIndex(4);
			pcToApplyTo.mHighlight_R1_GRS.setAsKeyCodeIndex(14);
			pcToApplyTo.mHighlight_R2_GRS.setAsKeyCodeIndex(5);
			pcToApplyTo.mHighlight_Start_GRS.setAsKeyCodeIndex(7);
			pcToApplyTo.mHighlight_Select_GRS.setAsKeyCodeIndex(8);
			// DPad
			pcToApplyTo.mHighlight_DPadU_GRS.setAsAxis("JoypadCore_" + offsetP1_ + "_Axis_6", false);
			pcToApplyTo.mHighlight_DPadD_GRS.setAsAxis("JoypadCore_" + offsetP1_ + "_Axis_6", true);
			pcToApplyTo.mHighlight_DPadL_GRS.setAsAxis("JoypadCore_" + offsetP1_ + "_Axis_5", false);
			pcToApplyTo.mHighlight_DPadR_GRS.setAsAxis("JoypadCore_" + offsetP1_ + "_Axis_5", true);
			// Sticks
			pcToApplyTo.mHighlight_StickL_H_GRS.setAsAxis("JoypadCore_" + offsetP1_ + "_Axis_1", true);
			pcToApplyTo.mHighlight_StickL_V_GRS.setAsAxis("JoypadCore_" + offsetP1_ + "_Axis_2", false);
			pcToApplyTo.mHighlight_StickR_H_GRS.setAsAxis("JoypadCore_" + offsetP1_ + "_Axis_14", true);
			pcToApplyTo.mHighlight_StickR_V_GRS.setAsAxis("JoypadCore_" + offsetP1_ + "_Axis_15", false);

		}
		else if (cUtil.isLinux())
		{
			cUtil.log("Setting as PS4 - PC");
			int offsetP1_ = jd.mJoypadIndexID + 1;

			// Buttons
			pcToApplyTo.mHighlight_A_GRS.setAsKeyCodeIndex(0);
			pcToApplyTo.mHighlight_B_GRS.setAsKeyCodeIndex(1);
			pcToApplyTo.mHighlight_X_GRS.setAsKeyCodeIndex(2);
			pcToApplyTo.mHighlight_Y_GRS.setAsKeyCodeIndex(3);
			pcToApplyTo.mHighlight_L1_GRS.setAsKeyCodeIndex(4);
			pcToApplyTo.mHighlight_L2_GRS.setAsAxis("JoypadCore_" + offsetP1_ + "_Axis_3", true);
			pcToApplyTo.mHighlight_R1_GRS.setAsKeyCodeIndex(5);
			pcToApplyTo.mHighlight_R2_GRS.setAsAxis("JoypadCore_" + offsetP1_ + "_Axis_6", true);
			pcToApplyTo.mHighlight_Start_GRS.setAsKeyCodeIndex(7);
			pcToApplyTo.mHighlight_Select_GRS.setAsKeyCodeIndex(6);
			// DPad
			pcToApplyTo.mHighlight_DPadU_GRS.setAsAxis("JoypadCore_" + offsetP1_ + "_Axis_8", false);
			pcToApplyTo.mHighlight_DPadD_GRS.setAsAxis("JoypadCore_" + offsetP1_ + "_Axis_8", true);
			pcToApplyTo.mHighlight_DPadL_GRS.setAsAxis("JoypadCore_" + offsetP1_ + "_Axis_7", false);
			pcToApplyTo.mHighlight_DPadR_GRS.setAsAxis("JoypadCore_" + offsetP1_ + "_Axis_7", true);
			// Sticks
			pcToApplyTo.mHighlight_StickL_H_GRS.setAsAxis("JoypadCore_" + offsetP1_ + "_Axis_1", true);
			pcToApplyTo.mHighlight_StickL_V_GRS.setAsAxis("JoypadCore_" + offsetP1_ + "_Axis_2", false);
			pcToApplyTo.mHighlight_StickR_H_GRS.setAsAxis("JoypadCore_" + offsetP1_ + "_Axis_4", true);
			pcToApplyTo.mHighlight_StickR_V_GRS.setAsAxis("JoypadCore_" + offsetP1_ + "_Axis_5", false);
		}
		else
		{
			cUtil.log("Setting as PS4 - PC");
			int offsetP1_ = jd.mJoypadIndexID + 1;
			// Buttons
			pcToApplyTo.mHighlight_A_GRS.setAsKeyCodeIndex(1);
			pcToApplyTo.mHighlight_B_GRS.setAsKeyCodeIndex(2);
			pcToApplyTo.mHighlight_X_GRS.setAsKeyCodeIndex(0);
			pcToApplyTo.mHighlight_Y_GRS.setAsKeyCodeIndex(3);
			pcToApplyTo.mHighlight_L1_GRS.setAsKeyCodeIndex(4);
			pcToApplyTo.mHighlight_L2_GRS.setAsKeyCodeIndex(6);
			pcToApplyTo.mHighlight_R1_GRS.setAsKeyCodeIndex(5);
			pcToApplyTo.mHighlight_R2_GRS.setAsKeyCodeIndex(7);
			pcToApplyTo.mHighlight_Start_GRS.setAsKeyCodeIndex(9);
			pcToApplyTo.mHighlight_Select_GRS.setAsKeyCodeIndex(13);
			// DPad
			pcToApplyTo.mHighlight_DPadU_GRS.setAsAxis("JoypadCore_" + offsetP1_ + "_Axis_8", true);
			pcToApplyTo.mHighlight_DPadD_GRS.setAsAxis("JoypadCore_" + offsetP1_ + "_Axis_8", false);
			pcToApplyTo.mHighlight_DPadL_GRS.setAsAxis("JoypadCore_" + offsetP1_ + "_Axis_7", false);
			pcToApplyTo.mHighlight_DPadR_GRS.setAsAxis("JoypadCore_" + offsetP1_ + "_Axis_7", true);
			// Sticks
			pcToApplyTo.mHighlight_StickL_H_GRS.setAsAxis("JoypadCore_" + offsetP1_ + "_Axis_1", true);
			pcToApplyTo.mHighlight_StickL_V_GRS.setAsAxis("JoypadCore_" + offsetP1_ + "_Axis_2", false);
			pcToApplyTo.mHighlight_StickR_H_GRS.setAsAxis("JoypadCore_" + offsetP1_ + "_Axis_3", true);
			pcToApplyTo.mHighlight_StickR_V_GRS.setAsAxis("JoypadCore_" + offsetP1_ + "_Axis_6", false);

		}

		cPlatform.setKeySprites_PCXbox(true);

		// detection_Apply_ already closes the window and saves the file. The message and
		// notification that follow run after that.
		detection_Apply_(p);
		setActive(false);

		if (cUtil.isAndroid())
		{
			cWindow_Message.mSpecificClassInstance.reqNew_OK(p, "Warning: Playstation 4 controller on Android may experience some lag if you are using wireless Bluetooth. It is best to use a wire, or look up Bluetooth PS4 compatibility solutions.");
		}

		cGUIManager.notifyInputTypeChanged(p);
	}

	/// <summary>
	/// Same flow as the PS4 preset. Here L2 and R2 are set as positive axes on all three platform
	/// branches rather than as button indices, and the key-sprite call is passed false instead of
	/// true.
	/// </summary>
	public void presetSetup_XboxOne(cPlayer p)
	{
		cJoypadDevice jd = resolveJoypadDevice(p);
		if (jd == null)
		{
			cWindow_Message.mSpecificClassInstance.reqNew_OK_Error(cPlayer.getMainPlayer(), cLanguage.GAMEPAD_NOJOYPADFOUND);
			setActive(false);
			return;
		}

		cWindow_GamepadRemap_PlayerCollection pcToApplyTo = (p.isMainPlayer() ? mData_P1 : mData_P2);
		if (cUtil.isAndroid())
		{
			int offsetP1_ = jd.mJoypadIndexID + 1;
			// Buttons
			pcToApplyTo.mHighlight_A_GRS.setAsKeyCodeIndex(0);
			pcToApplyTo.mHighlight_B_GRS.setAsKeyCodeIndex(1);
			pcToApplyTo.mHighlight_X_GRS.setAsKeyCodeIndex(2);
			pcToApplyTo.mHighlight_Y_GRS.setAsKeyCodeIndex(3);
			pcToApplyTo.mHighlight_L1_GRS.setAsKeyCodeIndex(4);
			pcToApplyTo.mHighlight_L2_GRS.setAsAxis("JoypadCore_" + offsetP1_ + "_Axis_13", true);
			pcToApplyTo.mHighlight_R1_GRS.setAsKeyCodeIndex(5);
			pcToApplyTo.mHighlight_R2_GRS.setAsAxis("JoypadCore_" + offsetP1_ + "_Axis_12", true);
			pcToApplyTo.mHighlight_Start_GRS.setAsKeyCodeIndex(10);
			pcToApplyTo.mHighlight_Select_GRS.setAsKeyCodeIndex(11);
			// DPad
			pcToApplyTo.mHighlight_DPadU_GRS.setAsAxis("JoypadCore_" + offsetP1_ + "_Axis_6", false);
			pcToApplyTo.mHighlight_DPadD_GRS.setAsAxis("JoypadCore_" + offsetP1_ + "_Axis_6", true);
			pcToApplyTo.mHighlight_DPadL_GRS.setAsAxis("JoypadCore_" + offsetP1_ + "_Axis_5", false);
			pcToApplyTo.mHighlight_DPadR_GRS.setAsAxis("JoypadCore_" + offsetP1_ + "_Axis_5", true);
			// Sticks
			pcToApplyTo.mHighlight_StickL_H_GRS.setAsAxis("JoypadCore_" + offsetP1_ + "_Axis_1", true);
			pcToApplyTo.mHighlight_StickL_V_GRS.setAsAxis("JoypadCore_" + offsetP1_ + "_Axis_2", false);
			pcToApplyTo.mHighlight_StickR_H_GRS.setAsAxis("JoypadCore_" + offsetP1_ + "_Axis_3", true);
			pcToApplyTo.mHighlight_StickR_V_GRS.setAsAxis("JoypadCore_" + offsetP1_ + "_Axis_4", false);
		}
		else if (cUtil.isLinux())
		{
			// Buttons
			int offsetP1_ = jd.mJoypadIndexID + 1;
			pcToApplyTo.mHighlight_A_GRS.setAsKeyCodeIndex(0);
			pcToApplyTo.mHighlight_B_GRS.setAsKeyCodeIndex(1);
			pcToApplyTo.mHighlight_X_GRS.setAsKeyCodeIndex(2);
			pcToApplyTo.mHighlight_Y_GRS.setAsKeyCodeIndex(3);
			pcToApplyTo.mHighlight_L1_GRS.setAsKeyCodeIndex(4);
			pcToApplyTo.mHighlight_L2_GRS.setAsAxis("JoypadCore_" + offsetP1_ + "_Axis_3", true);
			pcToApplyTo.mHighlight_R1_GRS.setAsKeyCodeIndex(5);
			pcToApplyTo.mHighlight_R2_GRS.setAsAxis("JoypadCore_" + offsetP1_ + "_Axis_6", true);
			pcToApplyTo.mHighlight_Start_GRS.setAsKeyCodeIndex(7);
			pcToApplyTo.mHighlight_Select_GRS.setAsKeyCodeIndex(6);
			// DPad
			pcToApplyTo.mHighlight_DPadU_GRS.setAsAxis("JoypadCore_" + offsetP1_ + "_Axis_8", false);
			pcToApplyTo.mHighlight_DPadD_GRS.setAsAxis("JoypadCore_" + offsetP1_ + "_Axis_8", true);
			pcToApplyTo.mHighlight_DPadL_GRS.setAsAxis("JoypadCore_" + offsetP1_ + "_Axis_7", false);
			pcToApplyTo.mHighlight_DPadR_GRS.setAsAxis("JoypadCore_" + offsetP1_ + "_Axis_7", true);
			// Sticks
			pcToApplyTo.mHighlight_StickL_H_GRS.setAsAxis("JoypadCore_" + offsetP1_ + "_Axis_1", true);
			pcToApplyTo.mHighlight_StickL_V_GRS.setAsAxis("JoypadCore_" + offsetP1_ + "_Axis_2", false);
			pcToApplyTo.mHighlight_StickR_H_GRS.setAsAxis("JoypadCore_" + offsetP1_ + "_Axis_4", true);
			pcToApplyTo.mHighlight_StickR_V_GRS.setAsAxis("JoypadCore_" + offsetP1_ + "_Axis_5", false);
		}
		else
		{
			cUtil.log("Setting as XboxOne - PC");

			// Buttons
			int offsetP1_ = jd.mJoypadIndexID + 1;
			pcToApplyTo.mHighlight_A_GRS.setAsKeyCodeIndex(0);
			pcToApplyTo.mHighlight_B_GRS.setAsKeyCodeIndex(1);
			pcToApplyTo.mHighlight_X_GRS.setAsKeyCodeIndex(2);
			pcToApplyTo.mHighlight_Y_GRS.setAsKeyCodeIndex(3);
			pcToApplyTo.mHighlight_L1_GRS.setAsKeyCodeIndex(4);
			pcToApplyTo.mHighlight_L2_GRS.setAsAxis("JoypadCore_" + offsetP1_ + "_Axis_9", true);
			pcToApplyTo.mHighlight_R1_GRS.setAsKeyCodeIndex(5);
			pcToApplyTo.mHighlight_R2_GRS.setAsAxis("JoypadCore_" + offsetP1_ + "_Axis_10", true);
			pcToApplyTo.mHighlight_Start_GRS.setAsKeyCodeIndex(7);
			pcToApplyTo.mHighlight_Select_GRS.setAsKeyCodeIndex(6);
			// DPad
			pcToApplyTo.mHighlight_DPadU_GRS.setAsAxis("JoypadCore_" + offsetP1_ + "_Axis_7", true);
			pcToApplyTo.mHighlight_DPadD_GRS.setAsAxis("JoypadCore_" + offsetP1_ + "_Axis_7", false);
			pcToApplyTo.mHighlight_DPadL_GRS.setAsAxis("JoypadCore_" + offsetP1_ + "_Axis_6", false);
			pcToApplyTo.mHighlight_DPadR_GRS.setAsAxis("JoypadCore_" + offsetP1_ + "_Axis_6", true);
			// Sticks
			pcToApplyTo.mHighlight_StickL_H_GRS.setAsAxis("JoypadCore_" + offsetP1_ + "_Axis_1", true);
			pcToApplyTo.mHighlight_StickL_V_GRS.setAsAxis("JoypadCore_" + offsetP1_ + "_Axis_2", false);
			pcToApplyTo.mHighlight_StickR_H_GRS.setAsAxis("JoypadCore_" + offsetP1_ + "_Axis_4", true);
			pcToApplyTo.mHighlight_StickR_V_GRS.setAsAxis("JoypadCore_" + offsetP1_ + "_Axis_5", false);
		}

		cPlatform.setKeySprites_PCXbox(false);
		detection_Apply_(p);
		setActive(false);
		cGUIManager.notifyInputTypeChanged(p);
	}
	/// <summary>
	/// Intentionally empty; fullyInit hides the preset buttons on Nvidia Shield.
	/// </summary>
	public void presetSetup_NvidiaShield(cPlayer p)
	{
		// Do nothing.
	}

	/** Sync text */
	public void sync(bool fadeTextIn=true)
	{
		// Clears every highlight, then lights the current entry of the target player's collection
		// and names it in the prompt. An index out of range, such as 18 after the last entry,
		// shows "Please wait..." instead. The fadeTextIn argument is not read; the fade is
		// requested whenever a fader is set.
		fullyInit();
		setAllHighlightsInactive();
		cWindow_GamepadRemap_PlayerCollection pcToApplyTo = (mTargetPlayer.isMainPlayer() ? mData_P1 : mData_P2);
		if (mCurrentlyAssigningIndex >= 0 && mCurrentlyAssigningIndex < pcToApplyTo.mGamepadButtonData.Length)
		{
			mTextMain.text = "Press '" + pcToApplyTo.mGamepadButtonData[mCurrentlyAssigningIndex].mName + "'";
			pcToApplyTo.mGamepadButtonData[mCurrentlyAssigningIndex].setActive(true);
		}
		else
		{
			mTextMain.text = "Please wait...";
		}
		if (mTextMain_CanvasFader != null)
		{
			mTextMain_CanvasFader.requestFade();
		}
	}

	/// <summary>
	/// Only on PC or Android. It creates or truncates the file, and returns true once the contents
	/// are written. Any exception, such as the file being locked, is logged and turns into false.
	/// </summary>
	public bool saveDefaultControllerMapping()
	{
		if (cUtil.isPC() || cUtil.isAndroid())
		{
			try
			{
				cFile.path_EnsureExists(getPath());
				using (BinaryWriter writer = new BinaryWriter(File.Open(getPath() + "defaultControllerMapping.txt", FileMode.Create)))
				{
					saveDefaultControllerMapping_BinaryContent(writer);
				}
				return true;
			}
			catch (Exception e)
			{
				cUtil.log("Save default controller mapping failed! Exception: " + e.Message);
				return false;
			}
		}
		else
		{
			return false;
		}
	}
	/// <summary>
	/// Layout: an int version (2), then the P1 block, then the P2 block. loadRemap_BinaryContent
	/// reads it back in the same order.
	/// </summary>
	private void saveDefaultControllerMapping_BinaryContent(BinaryWriter writer)
	{
		fullyInit();
		int verEnd_ = 2;
		writer.Write(verEnd_); // Version
		saveDefaultControllerMapping_BinaryContent_Sub(writer, mData_P1);
		saveDefaultControllerMapping_BinaryContent_Sub(writer, mData_P2);
	}
	/// <summary>
	/// Each block is an int count, then per entry a length-prefixed string, a bool, an int, a bool
	/// and a bool, in the order loadRemap_BinaryContent_Sub reads them. A null mResolvedAxisName
	/// makes BinaryWriter.Write throw, which ends the save with false.
	/// </summary>
	private void saveDefaultControllerMapping_BinaryContent_Sub(BinaryWriter writer, cWindow_GamepadRemap_PlayerCollection pc)
	{
		writer.Write(pc.mGamepadButtonData.Length);
		cWindow_GamepadRemap_Sub s = null;
		for (int i = 0; i < pc.mGamepadButtonData.Length; i++)
		{
			s = pc.mGamepadButtonData[i];
			writer.Write(s.mResolvedAxisName);
			writer.Write(s.mResolvedAxis_IsPositive);
			writer.Write(s.mResolvedButtonIndex);
			writer.Write(s.mResolvedIsEmpty);
			writer.Write(s.mResolvedIsKeyButton);
		}
	}
		

	/// <summary>
	/// The flag is set before any check, so a failed or skipped first attempt is never retried in
	/// the same run. Returns true only when the file exists and parses. A missing file, Nvidia
	/// Shield, or any other platform returns false.
	/// </summary>
	public bool loadRemap()
	{
		if (mHasAttemptedToLoadedAUserSetting)
		{
			return false;
		}
		mHasAttemptedToLoadedAUserSetting = true;
		if (cUtil.isNvidiaShield())
		{
			return false;
		}

		if (cUtil.isPC() || cUtil.isAndroid())
		{
			string fullFilePath_ = getPath() + "defaultControllerMapping.txt";
			try
			{
				if (File.Exists(fullFilePath_))
				{
					using (BinaryReader reader = new BinaryReader(File.Open(fullFilePath_, FileMode.Open)))
					{
						// A parse that fails partway leaves whatever entries were read before the
						// failure in the collections.
						if (loadRemap_BinaryContent(reader))
						{
							mHasLoadedAUserSetting = true;
							return true;
						}
					}
				}
				else
				{
					// No file means no, needs default.
				}
				return false;
			}
			catch (Exception e)
			{
				cUtil.log("Load game pad remapping failed! Exception: " + e.Message);
				return false;
			}
		}

		return false;
	}
	/// <summary>
	/// Version 1 files hold only the P1 block. Version 2 or higher reads both blocks, ignoring any
	/// trailing data. Any other version value reads nothing and still returns true.
	/// </summary>
	private bool loadRemap_BinaryContent(BinaryReader reader)
	{
		try
		{
			fullyInit();
			int verStart_ = 1;
			int verEnd_ = 2;
			int ver_ = reader.ReadInt32();
			if (ver_ == verStart_)
			{
				if (loadRemap_BinaryContent_Sub(reader, mData_P1) == false) return false;
			}
			else if (ver_ >= verEnd_)
			{
				if (loadRemap_BinaryContent_Sub(reader, mData_P1) == false) return false;
				if (loadRemap_BinaryContent_Sub(reader, mData_P2) == false) return false;
			}
			return true;
		}
		catch (Exception e)
		{
			cUtil.log("LLoad game pad remapping: " + e.Message);
			return false;
		}
	}
	/// <summary>
	/// Reads as many records as the file's count says. With fewer than the array length, the
	/// remaining entries keep their values. Records past the array end are read into entry 0 to
	/// keep the stream aligned, so a count of 20 with 18 entries leaves entry 0 holding record 19.
	/// A stream that ends early throws, and the method returns false.
	/// </summary>
	private bool loadRemap_BinaryContent_Sub(BinaryReader reader, cWindow_GamepadRemap_PlayerCollection pc)
	{
		try
		{
			int count_ = reader.ReadInt32();
			cWindow_GamepadRemap_Sub s = null;
			for (int i = 0; i < count_; i++)
			{
				s = (i < pc.mGamepadButtonData.Length ? pc.mGamepadButtonData[i] : pc.mGamepadButtonData[0]);
				s.mResolvedAxisName = reader.ReadString();
				s.mResolvedAxis_IsPositive = reader.ReadBoolean();
				s.mResolvedButtonIndex = reader.ReadInt32();
				s.mResolvedIsEmpty = reader.ReadBoolean();
				s.mResolvedIsKeyButton = reader.ReadBoolean();
				if (i < pc.mGamepadButtonData.Length)
				{
					if (s.mResolvedIsKeyButton)
					{
						cUtil.log("s#" + i + " buttonIndex=" + s.mResolvedButtonIndex);
					}
					else
					{
						cUtil.log("s#" + i + " mResolvedAxisName=" + s.mResolvedAxisName + "s.mResolvedAxis_IsPositive=" + s.mResolvedAxis_IsPositive);
					}
				}
			}
			return true;
		}
		catch (Exception e)
		{
			cUtil.log("LLoad game pad remapping: " + e.Message);
			return false;
		}
	}

	/// <summary>
	/// During the lockout every click is swallowed by returning true. Skip clears the current entry
	/// and advances. Once the index is already past the end, no entry changes, but SetToNext still
	/// runs and applies the mapping again. Unrecognised buttons return false.
	/// </summary>
	public override bool button_HandleClick(cGUIButton bIn, cClickInfo clickInfoIn)
	{
		if (mDelaySinceActiveBeforeAcceptingClicks > 0) return true;
		if (bIn == mButton_Close)
		{
			processClose();
			return true;
		}
		if (bIn == mButton_Skip)
		{
			cWindow_GamepadRemap_PlayerCollection pcToApplyTo = (mTargetPlayer.isMainPlayer() ? mData_P1 : mData_P2);
			if (mCurrentlyAssigningIndex < pcToApplyTo.mGamepadButtonData.Length)
			{
				pcToApplyTo.mGamepadButtonData[mCurrentlyAssigningIndex].setAsEmpty();
			}
			detectButtonPressAndAssign_SetToNext();
			return true;
		}
		if (bIn == mButton_Preset_PS4)
		{
			presetSetup_PS4(mTargetPlayer);
			return true;
		}
		if (bIn == mButton_Preset_XboxOne)
		{
			presetSetup_XboxOne(mTargetPlayer);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Closes without applying or saving. Entries assigned so far in this session stay in the
	/// static collection and reach the device at the next apply.
	/// </summary>
	void processClose()
	{
		sfx_PlayGenericBack();
		setActive(false);
	}


	/// <summary>
	/// The countdown runs only while the window is active and may dip below zero. Every check uses
	/// "&gt; 0", so any non-positive value counts as expired.
	/// </summary>
	public void Update()
	{
		base.Update();
		if (mIsActive == false) return;
		if (mDelaySinceActiveBeforeAcceptingClicks > 0)
		{
			mDelaySinceActiveBeforeAcceptingClicks -= Time.deltaTime;
		}
	}
}
