// Stand-in for the Spine runtime (Spine.AnimationState, TrackEntry, Event) and Spine.Unity's SkeletonGraphic: there is no skeleton data, so every animation lasts 0 s and no timeline events fire.
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public class Animation
    {
        public string Name;

        public Animation(string name) { Name = name; }
    }

    public class TrackEntry
    {
        public Animation Animation;
        public bool Loop;
        internal float mDelay;
        internal float mTrackTime;
        internal TrackEntry mNext;
    }

    public class Event
    {
    }

    public class AnimationState
    {
        public delegate void TrackEntryEventDelegate(TrackEntry trackEntry, Spine.Event e);

        //Raised by timeline events of the skeleton data; there is none here
#pragma warning disable CS0067
        public event TrackEntryEventDelegate Event;
#pragma warning restore CS0067

        List<TrackEntry> mTracks = new List<TrackEntry>();

        public TrackEntry GetCurrent(int trackIndex)
        {
            return (trackIndex < mTracks.Count) ? mTracks[trackIndex] : null;
        }

        //Replaces the track's current animation and drops what was queued on it
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            TrackEntry entry = newEntry(animationName, loop, 0f);
            while (mTracks.Count <= trackIndex)
            {
                mTracks.Add(null);
            }
            mTracks[trackIndex] = entry;
            return entry;
        }

        //Queued after the track's last entry; it starts delay seconds after that one started (each animation lasts 0 s)
        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            TrackEntry last = GetCurrent(trackIndex);
            if (last == null)
            {
                return SetAnimation(trackIndex, animationName, loop);
            }
            while (last.mNext != null)
            {
                last = last.mNext;
            }
            last.mNext = newEntry(animationName, loop, delay);
            return last.mNext;
        }

        public void Update(float delta)
        {
            for (int i = 0; i < mTracks.Count; i++)
            {
                TrackEntry current = mTracks[i];
                if (current == null)
                {
                    continue;
                }
                if (current.mNext != null && current.mTrackTime >= current.mNext.mDelay)
                {
                    mTracks[i] = current.mNext;
                }
                else
                {
                    current.mTrackTime += delta;
                }
            }
        }

        static TrackEntry newEntry(string animationName, bool loop, float delay)
        {
            TrackEntry entry = new TrackEntry();
            entry.Animation = new Animation(animationName);
            entry.Loop = loop;
            entry.mDelay = (delay > 0f) ? delay : 0f;
            return entry;
        }
    }
}

namespace Spine.Unity
{
    public class SkeletonGraphic : MonoBehaviour
    {
        public Spine.AnimationState AnimationState = new Spine.AnimationState();

        void Update()
        {
            AnimationState.Update(Time.deltaTime);
        }
    }
}
