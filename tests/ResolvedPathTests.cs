/*
 * One test of the pooled resolved-path type. It swaps the static pool for a one-slot array and
 * walks a three-node path from start to goal. It then checks that the pool grows when full and
 * hands back a deactivated slot. The pool statics are restored in finally.
 */
using UnityEngine;
using Xunit;

public class ResolvedPathTests
{
    [Fact]
    public void resolvedPath_WalksHighestIndexDownToGoal_PoolReusesInactiveSlot()
    {
        cPathFinding_2DTopDown_ResolvedPath[] array = cPathFinding_2DTopDown_ResolvedPath.mStaticContainer_Array;
        int total = cPathFinding_2DTopDown_ResolvedPath.mStaticContainer_Total;
        // A one-slot array with a total of 0 forces the second FindFree below to grow the pool.
        cPathFinding_2DTopDown_ResolvedPath.mStaticContainer_Array = new cPathFinding_2DTopDown_ResolvedPath[1];
        cPathFinding_2DTopDown_ResolvedPath.mStaticContainer_Total = 0;
        try
        {
            cPathFinding_2DTopDown_ResolvedPath p = cPathFinding_2DTopDown_ResolvedPath.staticContainer_FindFree();
            p.setActive(true);
            // Goal first: tile (3,2), then (1,1), then the start (0,0).
            p.addPos_FromTile(new cTile { mGridLoc_X = 3, mGridLoc_Y = 2 });
            p.addPos_FromTile(new cTile { mGridLoc_X = 1, mGridLoc_Y = 1 });
            p.addPos_FromTile(new cTile { mGridLoc_X = 0, mGridLoc_Y = 0 });
            // The path finder starts the walk at the highest index.
            p.mNodeCurrentIndex = p.mNodeTotal - 1;

            Vector3 v = new Vector3(0f, 0f, 7f);
            Assert.True(p.getCurrentTargetPos(ref v));
            // Tile (0,0) becomes (0.5,-0.5), giving x+0.5 and -(y+0.5) while the caller's z of 7
            // is kept. Likewise (1,1) gives (1.5,-1.5) and (3,2) gives (3.5,-2.5).
            Assert.Equal(new Vector3(0.5f, -0.5f, 7f), v);
            p.mNumberOfAttemptsAtThisNode = 4;
            Assert.True(p.bumpToNextNode(ref v));
            Assert.Equal(new Vector3(1.5f, -1.5f, 7f), v);
            // Moving to the next node resets the attempt counter from 4 to 0.
            Assert.Equal(0, p.mNumberOfAttemptsAtThisNode);
            Assert.True(p.bumpToNextNode(ref v));
            Assert.Equal(new Vector3(3.5f, -2.5f, 7f), v);
            // The final target is the goal with z set to 0, not the caller's z.
            Assert.Equal(new Vector3(3.5f, -2.5f, 0f), p.getFinalTargetPos());
            // At index 0 there is no next node, so both calls return false and leave v at the
            // goal.
            Assert.False(p.bumpToNextNode(ref v));
            Assert.False(p.getCurrentTargetPos(ref v));
            Assert.Equal(new Vector3(3.5f, -2.5f, 7f), v);

            cPathFinding_2DTopDown_ResolvedPath q = cPathFinding_2DTopDown_ResolvedPath.staticContainer_FindFree();
            Assert.NotSame(p, q);
            // The full one-slot pool grew, and the new path took index 1 and array slot 1.
            Assert.Equal(1, q.mIndexInArray);
            Assert.Same(q, cPathFinding_2DTopDown_ResolvedPath.mStaticContainer_Array[1]);

            p.setActive(false);
            // The deactivated first path is handed out again with its nodes cleared, and the total
            // stays 2.
            Assert.Same(p, cPathFinding_2DTopDown_ResolvedPath.staticContainer_FindFree());
            Assert.Equal(0, p.mNodeTotal);
            Assert.Equal(2, cPathFinding_2DTopDown_ResolvedPath.mStaticContainer_Total);
        }
        finally
        {
            cPathFinding_2DTopDown_ResolvedPath.mStaticContainer_Array = array;
            cPathFinding_2DTopDown_ResolvedPath.mStaticContainer_Total = total;
        }
    }
}
