/// <summary>
/// One joypad slot (0..3). Its buttons start on the Linux Xbox layout; the gamepad remap replaces
/// them with the player's own mapping.
/// </summary>
public class cJoypadDevice
{
    /// <summary>
    /// The slot number, passed to every button and to each axis name built by axis().
    /// </summary>
    public int mJoypadIndexID;
    /// <summary>
    /// Set and cleared by cJoypadDeviceAssigner.updateManual as the slot's joystick name appears or
    /// disappears.
    /// </summary>
    public bool mIsActive_HasBeenDetected;
    /// <summary>
    /// The owning player, or null when the pad is free. cJoypadDeviceAssigner keeps it paired with
    /// that player's wrapper field.
    /// </summary>
    public cPlayer mAssignedPlayer;

    public cInputManagerButton mButton_Cross;
    public cInputManagerButton mButton_Circle;
    public cInputManagerButton mButton_Square;
    public cInputManagerButton mButton_Triangle;
    public cInputManagerButton mButton_L1_;
    public cInputManagerButton mButton_L2_;
    public cInputManagerButton mButton_R1_;
    public cInputManagerButton mButton_R2_;
    public cInputManagerButton mButton_Start;
    public cInputManagerButton mButton_Select;
    public cInputManagerButton mButton_DPad_U;
    public cInputManagerButton mButton_DPad_D;
    public cInputManagerButton mButton_DPad_L;
    public cInputManagerButton mButton_DPad_R;
    /// <summary>
    /// These turn stick directions into button presses. The wrapper reads them alongside the d-pad
    /// for menu moves.
    /// </summary>
    public cInputManagerButton mButton_Analog_GUINAV_U;
    public cInputManagerButton mButton_Analog_GUINAV_D;
    public cInputManagerButton mButton_Analog_GUINAV_L;
    public cInputManagerButton mButton_Analog_GUINAV_R;

    /// <summary>
    /// The movement and combat sticks are read as named axes. A sign multiplier of -1 flips the raw
    /// value; the defaults flip both Y axes.
    /// </summary>
    public string mAxisName_MovementX;
    public string mAxisName_MovementY;
    public float mAxisSignMult_MovementX = 1;
    public float mAxisSignMult_MovementY = 1;
    public string mAxisName_CombatX;
    public string mAxisName_CombatY;
    public float mAxisSignMult_CombatX = 1;
    public float mAxisSignMult_CombatY = 1;

    /// <summary>
    /// All eighteen buttons, used by the per-frame loops. A button field left out of this array is
    /// never updated, checked for presses or reset.
    /// </summary>
    cInputManagerButton[] mButtonArray;

    public cJoypadDevice(int joypadIndexIn)
    {
        mJoypadIndexID = joypadIndexIn;
        // The assignments inside the initializer fill each field and the array slot with the same
        // object.
        mButtonArray = new cInputManagerButton[] {
            mButton_Cross = new cInputManagerButton(joypadIndexIn),
            mButton_Circle = new cInputManagerButton(joypadIndexIn),
            mButton_Square = new cInputManagerButton(joypadIndexIn),
            mButton_Triangle = new cInputManagerButton(joypadIndexIn),
            mButton_L1_ = new cInputManagerButton(joypadIndexIn),
            mButton_L2_ = new cInputManagerButton(joypadIndexIn),
            mButton_R1_ = new cInputManagerButton(joypadIndexIn),
            mButton_R2_ = new cInputManagerButton(joypadIndexIn),
            mButton_Start = new cInputManagerButton(joypadIndexIn),
            mButton_Select = new cInputManagerButton(joypadIndexIn),
            mButton_DPad_U = new cInputManagerButton(joypadIndexIn),
            mButton_DPad_D = new cInputManagerButton(joypadIndexIn),
            mButton_DPad_L = new cInputManagerButton(joypadIndexIn),
            mButton_DPad_R = new cInputManagerButton(joypadIndexIn),
            mButton_Analog_GUINAV_U = new cInputManagerButton(joypadIndexIn),
            mButton_Analog_GUINAV_D = new cInputManagerButton(joypadIndexIn),
            mButton_Analog_GUINAV_L = new cInputManagerButton(joypadIndexIn),
            mButton_Analog_GUINAV_R = new cInputManagerButton(joypadIndexIn),
        };
        // Defaults are applied at construction, so a new device works before any remap.
        setMapping_Default();
    }

    /// <summary>
    /// Can be called again to restore defaults, because it overwrites every button mapping and all
    /// four axis fields.
    /// </summary>
    public void setMapping_Default()
    {
        mButton_Cross.setMapping_AsKeyIndex(0);
        mButton_Circle.setMapping_AsKeyIndex(1);
        mButton_Square.setMapping_AsKeyIndex(2);
        mButton_Triangle.setMapping_AsKeyIndex(3);
        mButton_L1_.setMapping_AsKeyIndex(4);
        mButton_R1_.setMapping_AsKeyIndex(5);
        mButton_Select.setMapping_AsKeyIndex(6);
        mButton_Start.setMapping_AsKeyIndex(7);
        // L2 and R2 are read from the positive side of an axis rather than as key indices.
        mButton_L2_.setMapping_AsAxis(axis(3), cInputManagerButton.UPDATETYPE_AXIS_POSITIVE);
        mButton_R2_.setMapping_AsAxis(axis(6), cInputManagerButton.UPDATETYPE_AXIS_POSITIVE);
        // Up and down share one axis, split by its sign; left and right do the same on another
        // axis.
        mButton_DPad_U.setMapping_AsAxis(axis(8), cInputManagerButton.UPDATETYPE_DPAD_NEGATIVE);
        mButton_DPad_D.setMapping_AsAxis(axis(8), cInputManagerButton.UPDATETYPE_DPAD_POSITIVE);
        mButton_DPad_L.setMapping_AsAxis(axis(7), cInputManagerButton.UPDATETYPE_DPAD_NEGATIVE);
        mButton_DPad_R.setMapping_AsAxis(axis(7), cInputManagerButton.UPDATETYPE_DPAD_POSITIVE);
        // The stick navigation uses the same axis names as movement X and Y below.
        mButton_Analog_GUINAV_U.setMapping_AsAxis(axis(2), cInputManagerButton.UPDATETYPE_STICK_NEGATIVE);
        mButton_Analog_GUINAV_D.setMapping_AsAxis(axis(2), cInputManagerButton.UPDATETYPE_STICK_POSITIVE);
        mButton_Analog_GUINAV_L.setMapping_AsAxis(axis(1), cInputManagerButton.UPDATETYPE_STICK_NEGATIVE);
        mButton_Analog_GUINAV_R.setMapping_AsAxis(axis(1), cInputManagerButton.UPDATETYPE_STICK_POSITIVE);

        mAxisName_MovementX = axis(1);
        mAxisSignMult_MovementX = 1;
        mAxisName_MovementY = axis(2);
        mAxisSignMult_MovementY = -1;
        mAxisName_CombatX = axis(4);
        mAxisSignMult_CombatX = 1;
        mAxisName_CombatY = axis(5);
        mAxisSignMult_CombatY = -1;
    }

    string axis(int axisIn)
    {
        return cInputManagerButton.getAxisName(mJoypadIndexID, axisIn);
    }

    /// <summary>
    /// Runs once per frame, before wasPressed is read. cJoypadDeviceAssigner calls it only for
    /// detected pads.
    /// </summary>
    public void updateManual()
    {
        for (int i = 0; i < mButtonArray.Length; i++)
        {
            mButtonArray[i].updateManual();
        }
    }

    /// <summary>
    /// Any of the eighteen buttons counts, including the triggers and the stick directions.
    /// </summary>
    public bool wasAnyPressed()
    {
        for (int i = 0; i < mButtonArray.Length; i++)
        {
            if (mButtonArray[i].wasPressed()) return true;
        }
        return false;
    }

    /// <summary>
    /// Clears this frame's presses, so a press that made the pad join is not handled again as
    /// input.
    /// </summary>
    public void resetPresses()
    {
        for (int i = 0; i < mButtonArray.Length; i++)
        {
            mButtonArray[i].resetPress();
        }
    }
}
