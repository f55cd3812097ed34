/// <summary>
/// One cell of the world grid.
/// </summary>
public class cTile
{
    public int mGridLoc_X;
    public int mGridLoc_Y;
}
