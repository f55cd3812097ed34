/*
 * Base platform layer: a MonoBehaviour whose static mInstance is set by a platform subclass such
 * as cGOG, plus static state shared across platforms. Its virtual hooks default to empty bodies or
 * permissive answers for subclasses to override. It also fills static controller-button sprites
 * from a sprite atlas so the UI can show matching button icons.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.U2D;

public class cPlatform : MonoBehaviour
{
    /// <summary>
    /// Null until a subclass registers itself; static wrappers such as isSuspended check for this.
    /// </summary>
    public static cPlatform mInstance;

    //KEYS
    public static bool mInput_Player2HasJustLeftManuallyFromDropOut = false;
    public static int mInput_IgnoreJoinRequest_PlayerJustLeft_JPIndex = -1;
    public static Sprite mSprite_Button_DPad_U;
    public static Sprite mSprite_Button_DPad_D;
    public static Sprite mSprite_Button_DPad_L;
    public static Sprite mSprite_Button_DPad_R;
    public static Sprite mSprite_Button_Start;
    public static Sprite mSprite_Button_Select;
    public static Sprite mSprite_Button_Cross;
    public static Sprite mSprite_Button_Circle;
    public static Sprite mSprite_Button_Triangle;
    public static Sprite mSprite_Button_Square;
    public static Sprite mSprite_Button_L1;
    public static Sprite mSprite_Button_L2;
    public static Sprite mSprite_Button_L3;
    public static Sprite mSprite_Button_R1;
    public static Sprite mSprite_Button_R2;
    public static Sprite mSprite_Button_R3;

    /// <summary>
    /// Action-level icons. setKeySprites_PCXbox points these at face-button sprites instead of
    /// loading separate ones.
    /// </summary>
    public static Sprite mSprite_ButtonDefined_Inventory;
    public static Sprite mSprite_ButtonDefined_Use;
    public static Sprite mSprite_ButtonDefined_Minimap;

    public static float mDisplay_SafeAreaRatio = 1.0f;

    public virtual void initResources()
    {

    }

    /// <summary>
    /// Returns 1.0 regardless of what mDisplay_SafeAreaRatio holds.
    /// </summary>
    public static float display_GetSafeAreaRatio_Forced_MayNotBeFullyInit()
    {
        return 1.0f;
    }

    /// <summary>
    /// Returns false when no platform has registered, so callers can query this before startup
    /// without a null check.
    /// </summary>
    public static bool isSuspended()
    {
        if (mInstance == null)
        {
            return false;
        }

        return mInstance.isSuspended_Instance();
    }

    /// <summary>
    /// Default for platforms with no suspend state; a subclass overrides this to report its own.
    /// </summary>
    public virtual bool isSuspended_Instance()
    {
        return false;
    }

    /// <summary>
    /// Permissive default: saving is allowed unless a subclass overrides this.
    /// </summary>
    public virtual bool canSaveGame()
    {
        return true;
    }

    /// <summary>
    /// Loads the atlas from Resources once and caches it in cGameSettings, so later calls only
    /// re-pick sprites. With asPS4Icons true, the PlayStation symbol sprites are used. Otherwise
    /// the Xbox One letters map by position: A to Cross, B to Circle, X to Square and Y to
    /// Triangle. This method leaves L3 and R3 unchanged.
    /// </summary>
    public static void setKeySprites_PCXbox(bool asPS4Icons = false)
    {
        if (cGameSettings.mSpriteAtlas_KeySprites == null)
        {
            cGameSettings.mSpriteAtlas_KeySprites = Resources.Load<SpriteAtlas>("SpriteAtlas/keySpriteButtons_PCMobile");
        }
        SpriteAtlas buttonAtlas = cGameSettings.mSpriteAtlas_KeySprites;

        if (asPS4Icons == true)
        {
            cPlatform.mSprite_Button_DPad_U = buttonAtlas.GetSprite("buttonIcon_PS4_DPad_U");
            cPlatform.mSprite_Button_DPad_D = buttonAtlas.GetSprite("buttonIcon_PS4_DPad_D");
            cPlatform.mSprite_Button_DPad_L = buttonAtlas.GetSprite("buttonIcon_PS4_DPad_L");
            cPlatform.mSprite_Button_DPad_R = buttonAtlas.GetSprite("buttonIcon_PS4_DPad_R");
            cPlatform.mSprite_Button_Cross = buttonAtlas.GetSprite("buttonIcon_PS4_Cross_Shadow");
            cPlatform.mSprite_Button_Circle = buttonAtlas.GetSprite("buttonIcon_PS4_Circle_Shadow");
            cPlatform.mSprite_Button_Square = buttonAtlas.GetSprite("buttonIcon_PS4_Square_Shadow");
            cPlatform.mSprite_Button_Triangle = buttonAtlas.GetSprite("buttonIcon_PS4_Triangle_Shadow");
            cPlatform.mSprite_Button_Start = buttonAtlas.GetSprite("buttonIcon_PS4_Options");
            cPlatform.mSprite_Button_Select = buttonAtlas.GetSprite("buttonIcon_PS4_Touchpad");
            cPlatform.mSprite_Button_L1 = buttonAtlas.GetSprite("buttonIcon_PS4_L1_Shadow");
            cPlatform.mSprite_Button_L2 = buttonAtlas.GetSprite("buttonIcon_PS4_L2_Shadow");
            cPlatform.mSprite_Button_R1 = buttonAtlas.GetSprite("buttonIcon_PS4_R1_Shadow");
            cPlatform.mSprite_Button_R2 = buttonAtlas.GetSprite("buttonIcon_PS4_R2_Shadow");

            // In both layouts, Inventory, Minimap and Use share the Circle, Triangle and Cross
            // sprites, so on Xbox they show B, Y and A.
            cPlatform.mSprite_ButtonDefined_Inventory = cPlatform.mSprite_Button_Circle;
            cPlatform.mSprite_ButtonDefined_Minimap = cPlatform.mSprite_Button_Triangle;
            cPlatform.mSprite_ButtonDefined_Use = cPlatform.mSprite_Button_Cross;
        }
        else
        {
            cPlatform.mSprite_Button_DPad_U = buttonAtlas.GetSprite("buttonIcon_XboxOne_DPad_U");
            cPlatform.mSprite_Button_DPad_D = buttonAtlas.GetSprite("buttonIcon_XboxOne_DPad_D");
            cPlatform.mSprite_Button_DPad_L = buttonAtlas.GetSprite("buttonIcon_XboxOne_DPad_L");
            cPlatform.mSprite_Button_DPad_R = buttonAtlas.GetSprite("buttonIcon_XboxOne_DPad_R");
            cPlatform.mSprite_Button_Cross = buttonAtlas.GetSprite("buttonIcon_XboxOne_A");
            cPlatform.mSprite_Button_Circle = buttonAtlas.GetSprite("buttonIcon_XboxOne_B");
            cPlatform.mSprite_Button_Square = buttonAtlas.GetSprite("buttonIcon_XboxOne_X");
            cPlatform.mSprite_Button_Triangle = buttonAtlas.GetSprite("buttonIcon_XboxOne_Y");
            cPlatform.mSprite_Button_Start = buttonAtlas.GetSprite("buttonIcon_XboxOne_Menu");
            cPlatform.mSprite_Button_Select = buttonAtlas.GetSprite("buttonIcon_XboxOne_Window");
            cPlatform.mSprite_Button_L1 = buttonAtlas.GetSprite("buttonIcon_XboxOne_LB");
            cPlatform.mSprite_Button_L2 = buttonAtlas.GetSprite("buttonIcon_XboxOne_LT");
            cPlatform.mSprite_Button_R1 = buttonAtlas.GetSprite("buttonIcon_XboxOne_RB");
            cPlatform.mSprite_Button_R2 = buttonAtlas.GetSprite("buttonIcon_XboxOne_RT");

            cPlatform.mSprite_ButtonDefined_Inventory = cPlatform.mSprite_Button_Circle;
            cPlatform.mSprite_ButtonDefined_Minimap = cPlatform.mSprite_Button_Triangle;
            cPlatform.mSprite_ButtonDefined_Use = cPlatform.mSprite_Button_Cross;
        }
    }

    /// <summary>
    /// Empty by default; a subclass can override it to clean up its state for the given joypad.
    /// </summary>
    public virtual void inputUtil_CleanUpJoypadStoppedBeingUsed(cJoypadDevice jd)
    {

    }

    /// <summary>
    /// Empty per-update hook; cGOG also overrides it with an empty body.
    /// </summary>
    public virtual void updateManual()
    {

    }
}
