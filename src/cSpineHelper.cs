/*
 * Wraps a Spine SkeletonGraphic. The constructor subscribes an optional handler to its animation
 * events. play sets a named animation on a chosen track, replacing what plays there. queue appends
 * one to track 0 to start after the current entry ends. With no SkeletonGraphic, nothing is
 * subscribed and both calls return null.
 */
using Spine.Unity;

/// <summary>
/// Plays and queues named animations on a SkeletonGraphic and forwards its events to a handler.
/// </summary>
public class cSpineHelper
{
    public SkeletonGraphic mSkeletonGraphic;

    public cSpineHelper(SkeletonGraphic skeletonGraphicIn, Spine.AnimationState.TrackEntryEventDelegate eventHandlerIn)
    {
        mSkeletonGraphic = skeletonGraphicIn;
        if (mSkeletonGraphic != null && eventHandlerIn != null)
        {
            mSkeletonGraphic.AnimationState.Event += eventHandlerIn;
        }
    }

    public Spine.TrackEntry play(string nameIn, bool loopIn, int trackIn, bool resetIn, bool additiveIn, bool forceIn)
    {
        if (mSkeletonGraphic == null) return null;
        return mSkeletonGraphic.AnimationState.SetAnimation(trackIn, nameIn, loopIn);
    }

    public Spine.TrackEntry queue(string nameIn, bool loopIn)
    {
        if (mSkeletonGraphic == null) return null;
        return mSkeletonGraphic.AnimationState.AddAnimation(0, nameIn, loopIn, 0f);
    }
}
