/*
 * Holds one resolved path as an array of world positions and keeps a static pool of these paths
 * for reuse. addPos_FromTile appends tile centres. getCurrentTargetPos reads the node at
 * mNodeCurrentIndex, and bumpToNextNode steps that index downward, so the path is walked toward
 * index 0, which getFinalTargetPos returns as the final target. staticContainer_FindFree hands out
 * a reset pool entry.
 */
using UnityEngine;

public class cPathFinding_2DTopDown_ResolvedPath
{
    public int mIndexInArray;
    public bool mIsActive;
    public cEntity mLinkedEntity;
    public int mMapIndex;
    public int mNodeCurrentIndex;
    public int mNumberOfAttemptsAtThisNode;
    public int mNodeTotal;
    public int mBehaviourType;

    public float mMovementSpeedMult = 1.0f;
    public Vector3[] mNodeArray = new Vector3[20];

    /// <summary>
    /// Clears progress and the entity link. It keeps mIsActive, mMapIndex, mBehaviourType,
    /// mMovementSpeedMult and the node array's capacity.
    /// </summary>
    public void reset()
    {
        mNodeTotal = 0;
        mNodeCurrentIndex = 0;
        mLinkedEntity = null;
        mNumberOfAttemptsAtThisNode = 0;
    }

    public void setActive(bool valIn)
    {
        this.mIsActive = valIn;
    }

    /// <summary>
    /// Writes only x and y and leaves the caller's z. Once the index drops below 0, it returns
    /// false, and getCurrentTargetPos fails from then on.
    /// </summary>
    public bool bumpToNextNode(ref Vector3 v)
    {
        this.mNodeCurrentIndex--;
        this.mNumberOfAttemptsAtThisNode = 0;
        if (this.mNodeCurrentIndex < 0)
        {
            return false;
        }

        v.x = this.mNodeArray[this.mNodeCurrentIndex].x;
        v.y = this.mNodeArray[this.mNodeCurrentIndex].y;

        return true;
    }

    public void addPos_FromTile(cTile t)
    {
        // Grows the array by 20 slots when full, so a path can hold more than the initial 20
        // nodes.
        if (this.mNodeTotal >= this.mNodeArray.Length)
        {
            System.Array.Resize(ref this.mNodeArray, this.mNodeTotal + 20);
        }

        // Places the node at the tile centre with y negated. For example, tile (2, 3) gives x =
        // 2.5 * UNITY_TILEW and y = -3.5 * UNITY_TILEH.
        mNodeArray[this.mNodeTotal].x = (t.mGridLoc_X + 0.5f) * cGameSettings.UNITY_TILEW;
        mNodeArray[this.mNodeTotal].y = -(t.mGridLoc_Y + 0.5f) * cGameSettings.UNITY_TILEH;
        this.mNodeTotal++;
    }

    public Vector3 getFinalTargetPos()
    {
        if (mNodeTotal <= 0)
        {
            return Vector3.zero;
        }

        return mNodeArray[0];
    }

    public bool getCurrentTargetPos(ref Vector3 v)
    {
        if(this.mNodeCurrentIndex < 0 || this.mNodeCurrentIndex >= this.mNodeTotal)
        {
            return false;
        }

        v.x = this.mNodeArray[this.mNodeCurrentIndex].x;
        v.y = this.mNodeArray[this.mNodeCurrentIndex].y;

        return true;
    }

    //container

    //static
    public static int mStaticContainer_Total;
    public static cPathFinding_2DTopDown_ResolvedPath[] mStaticContainer_Array;
    /// <summary>
    /// mStaticContainer_Array must be allocated before the first call, because its Length is read.
    /// The first inactive entry is reused; otherwise a new entry is appended, and the array grows
    /// by 15 when full. reset does not set mIsActive, so the caller must call setActive(true), or
    /// the next call returns the same object.
    /// </summary>
    public static cPathFinding_2DTopDown_ResolvedPath staticContainer_FindFree()
    {
        cPathFinding_2DTopDown_ResolvedPath foundResolvedPath = null;

        int loop = 0;
        while (loop < cPathFinding_2DTopDown_ResolvedPath.mStaticContainer_Total)
        {
            if (cPathFinding_2DTopDown_ResolvedPath.mStaticContainer_Array[loop].mIsActive == false)
            {
                foundResolvedPath = cPathFinding_2DTopDown_ResolvedPath.mStaticContainer_Array[loop];
                break;
            }

            loop++;
        }

        if (foundResolvedPath == null)
        {
            if (cPathFinding_2DTopDown_ResolvedPath.mStaticContainer_Total >= cPathFinding_2DTopDown_ResolvedPath.mStaticContainer_Array.Length)
            {
                System.Array.Resize(ref cPathFinding_2DTopDown_ResolvedPath.mStaticContainer_Array, cPathFinding_2DTopDown_ResolvedPath.mStaticContainer_Total + 15);
            }

            foundResolvedPath = new cPathFinding_2DTopDown_ResolvedPath();

            foundResolvedPath.mIndexInArray = cPathFinding_2DTopDown_ResolvedPath.mStaticContainer_Total;
            cPathFinding_2DTopDown_ResolvedPath.mStaticContainer_Array[cPathFinding_2DTopDown_ResolvedPath.mStaticContainer_Total] = foundResolvedPath;
            cPathFinding_2DTopDown_ResolvedPath.mStaticContainer_Total++;
        }

        if (foundResolvedPath == null)
        {
            return null;
        }

        foundResolvedPath.reset();
        return foundResolvedPath;
    }
}
