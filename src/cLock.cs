/// <summary>
/// A requirement the character must meet before something opens. A lock that belongs to a recipe
/// records the recipe as unlocked in the player data once it is met.
/// </summary>
public class cLock
{
    public int mRequiredLevel;
    public cRecipeData mLinkedRecipe;

    public cLock(int requiredLevelIn)
    {
        mRequiredLevel = requiredLevelIn;
    }

    public bool isMetBy(cPlayerData playerDataIn)
    {
        return (playerDataIn != null) && (playerDataIn.mLevel >= mRequiredLevel);
    }
}
