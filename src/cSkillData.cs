/// <summary>
/// Database record of a crafting skill. Recipes without a skill are universal.
/// </summary>
public class cSkillData
{
    public string mName;

    public cSkillData(string nameIn)
    {
        mName = nameIn;
    }
}
