/// <summary>
/// Database record of a crafting recipe. A recipe with a lock stays hidden until the current
/// player's data records it as unlocked.
/// </summary>
public class cRecipeData
{
    public string mName;
    public cItemData mResult;
    public cSkillData mSkill;
    public cLock mLock;
    public bool mShowRecipeNameInResultItemSmartBox;

    public cRecipeData(string nameIn, cItemData resultIn, cSkillData skillIn, int requiredLevelIn = 0, bool showRecipeNameIn = false)
    {
        mName = nameIn;
        mResult = resultIn;
        mSkill = skillIn;
        mShowRecipeNameInResultItemSmartBox = showRecipeNameIn;
        if (requiredLevelIn > 0)
        {
            mLock = new cLock(requiredLevelIn);
            mLock.mLinkedRecipe = this;
        }
    }

    public bool isLocked()
    {
        if (mLock == null) { return false; }
        cPlayerData pd = cFormulaManagerTQ.playerData_GetCurrent();
        return (pd == null) || !pd.mRecipesUnlocked.Contains(mName);
    }

    public string getName_ForJournal()
    {
        return mName;
    }
}
