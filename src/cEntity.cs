/// <summary>
/// A creature or character in the game. A player's character carries its save data in mPlayerData.
/// </summary>
public class cEntity
{
    public cPlayerData mPlayerData;
    public cEntityData mEntityData;
}
