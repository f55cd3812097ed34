/*
 * Static helpers over Unity's Debug, Application and Screen. They cover a log wrapper,
 * number-to-string and percent conversions, platform tests built on Application.platform, and
 * screen size readers. cWindow's placement code passes its sizes through
 * windowOrButtonPositionToScreen before comparing them with Screen dimensions.
 */
using UnityEngine;

/// <summary>
/// Logging, number formatting, platform checks and screen sizes.
/// </summary>
public static class cUtil
{
    public static void log(string sIn, bool isWarningIn = false)
    {
        // Warnings go through Debug.Log with a text prefix, not through Debug.LogWarning.
        Debug.Log(isWarningIn ? "WARNING: " + sIn : sIn);
    }

    public static string intToFormattedString_AddZerosInfront(int valueIn, int digitsIn)
    {
        // This pads and never truncates: 7 with 3 digits gives 007, while 1234 with 2 digits stays
        // 1234.
        return valueIn.ToString().PadLeft(digitsIn, '0');
    }

    public static int floatToPercentInt(float valueIn)
    {
        // The cast truncates toward zero: 0.456 gives 45 and 0.999 gives 99.
        return (int)(valueIn * 100f);
    }

    //PLATFORM

    public static bool isPC()
    {
        // The desktop editors count as PC, not only the built players.
        RuntimePlatform p = Application.platform;
        return (p == RuntimePlatform.WindowsPlayer) || (p == RuntimePlatform.OSXPlayer) || (p == RuntimePlatform.LinuxPlayer)
            || (p == RuntimePlatform.WindowsEditor) || (p == RuntimePlatform.OSXEditor) || (p == RuntimePlatform.LinuxEditor);
    }

    public static bool isLinux()
    {
        return (Application.platform == RuntimePlatform.LinuxPlayer) || (Application.platform == RuntimePlatform.LinuxEditor);
    }

    public static bool isAndroid()
    {
        return Application.platform == RuntimePlatform.Android;
    }

    public static bool isMobile()
    {
        return isAndroid() || (Application.platform == RuntimePlatform.IPhonePlayer);
    }

    public static bool isConsole()
    {
        RuntimePlatform p = Application.platform;
        // Both Xbox platform values count here, as they do in isXboxOne.
        return (p == RuntimePlatform.PS4) || (p == RuntimePlatform.PS5) || (p == RuntimePlatform.XboxOne)
            || (p == RuntimePlatform.GameCoreXboxOne) || (p == RuntimePlatform.Switch);
    }

    public static bool isNvidiaShield()
    {
        // This is a case-sensitive substring test on the device model that the system reports.
        return isAndroid() && (SystemInfo.deviceModel != null) && SystemInfo.deviceModel.Contains("SHIELD");
    }

    public static bool isNintendoSwitch()
    {
        return Application.platform == RuntimePlatform.Switch;
    }

    public static bool isXboxOne()
    {
        return (Application.platform == RuntimePlatform.XboxOne) || (Application.platform == RuntimePlatform.GameCoreXboxOne);
    }

    public static bool isPS4()
    {
        return Application.platform == RuntimePlatform.PS4;
    }

    //SCREEN

    //The GUI is drawn at scale 1, so window and button units are screen pixels.
    public static float windowOrButtonPositionToScreen(float valueIn)
    {
        return valueIn;
    }

    public static float screen_GetH_SafeArea()
    {
        // Full screen height is scaled by the safe-area ratio: 1080 at 0.9 gives 972.
        return Screen.height * cPlatform.mDisplay_SafeAreaRatio;
    }

    public static float screen_GetW()
    {
        return Screen.width;
    }

    public static void goToWebsite(string urlIn)
    {
        Application.OpenURL(urlIn);
    }
}
