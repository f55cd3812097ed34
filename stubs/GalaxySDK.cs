// Stand-in for the GOG Galaxy SDK (Galaxy.Api and its GalaxyManager): no Galaxy client runs here, so nobody is signed in and achievements set are only recorded.
using System;
using System.Collections.Generic;

namespace Galaxy.Api
{
    public class IStats
    {
        public List<string> mAchievementsSet = new List<string>();

        public void SetAchievement(string name)
        {
            mAchievementsSet.Add(name);
            Console.WriteLine("Galaxy SetAchievement " + name);
        }
    }
}

public class GalaxyManager
{
    static GalaxyManager mInstance;

    public Galaxy.Api.IStats StatsAndAchievements = new Galaxy.Api.IStats();

    public static GalaxyManager Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new GalaxyManager();
            }
            return mInstance;
        }
    }

    public bool IsSignedIn(bool checkIfUserLoggedOn = false)
    {
        //No Galaxy client runs here to sign in to
        return false;
    }
}
