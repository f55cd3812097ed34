/*
 * Connects the game to the GOG Galaxy platform. create spawns the component, registers it as the
 * shared cPlatform instance and marks it initialised. After that, static calls forward achievement
 * unlocks to the Galaxy stats service and report sign-in status for the main menu.
 */
using UnityEngine;
using Galaxy.Api;

public class cGOG : cPlatform
{
    public static cGOG mSpecificClassInstance;

    //internal
    public bool mHasfullyInit;

    /// <summary>
    /// Must run before any achievement call, because achievement_Unlock does nothing until
    /// mSpecificClassInstance is set. The spawned object becomes cPlatform.mInstance and survives
    /// scene loads.
    /// </summary>
    public static void create()
    {
        cGOG specifcClassInstance = cSpawnManager.GOG_SpawnGameObject().GetComponent<cGOG>();
        cPlatform.mInstance = specifcClassInstance;
        GameObject.DontDestroyOnLoad(cPlatform.mInstance);

        mSpecificClassInstance = specifcClassInstance;
        specifcClassInstance.createSub();
    }

    void createSub()
    {
        this.mHasfullyInit = true;
    }

    public override void initResources()
    {

    }

    public static void Log(string sIn)
    {
        cUtil.log(cTextCol.gold(sIn));
    }

    //MAIN MENU WIDGET

    public static string getTextForMainMenuWidget()
    {
        return "GOG Galaxy: " + (GalaxyManager.Instance.IsSignedIn(true) ? cTextCol.green("Connected"): cTextCol.red("Not connected")); 
    }

    //ACHIEVEMENTS

    public static void achievement_Unlock(cAchievementData achievementIn)
    {
        if (mSpecificClassInstance != null)
        {
            mSpecificClassInstance.achievement_Unlock_Sub(achievementIn);
        }
    }

    void achievement_Unlock_Sub(cAchievementData achievementIn)
    {
        cUtil.log("GOG request unlock achievement id=" + achievementIn);
        // Each guard returns silently, so an unlock requested before init or while Galaxy services
        // are unavailable is dropped rather than queued.
        if (this.mHasfullyInit == false)
        {
            return;
        }
        if (GalaxyManager.Instance == null)
        {
            return;
        }
        if (GalaxyManager.Instance.StatsAndAchievements == null)
        {
            return;
        }

        cUtil.log("GOG Setting achievement...");

        string achivementStr;
        // Indices below 10 get a leading zero so the id has two digits: index 7 gives ACH_07, and
        // index 12 gives ACH_12.
        if (achievementIn.mIndexInDatabase < 10)
        {
            achivementStr = "ACH_0" + achievementIn.mIndexInDatabase;
        }
        else
        {
            achivementStr = "ACH_" + achievementIn.mIndexInDatabase;
        }

        GalaxyManager.Instance.StatsAndAchievements.SetAchievement(achivementStr);

        cUtil.log("GOG Setting achievement... Waiting for callback...");
    }

    public override void updateManual()
    {

    }
}
