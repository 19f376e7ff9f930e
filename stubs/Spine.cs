// Stand-in for the Spine runtime, a skeleton renderer. With no animation data here, each animation
// lasts one second, and a one-shot animation raises Event once when it ends.
using UnityEngine;

namespace Spine
{
    public class Event { }

    public class AnimationState
    {
        public delegate void TrackEventDelegate(AnimationState state, int trackIndex, Spine.Event e);
        public event TrackEventDelegate Event;
        string current;
        float left;
        bool loop;

        public void SetAnimation(int trackIndex, string animationName, bool loop)
        {
            current = animationName;
            this.loop = loop;
            left = 1;
        }

        internal void Update(float delta)
        {
            if (loop || left <= 0) return;
            left -= delta;
            if (left <= 0) Event?.Invoke(this, 0, new Spine.Event());
        }

        public override string ToString() => current;
    }
}

namespace Spine.Unity
{
    public class SkeletonAnimation : MonoBehaviour
    {
        public AnimationState state = new AnimationState();
        public string AnimationName => state.ToString();

        void Update() => state.Update(Time.deltaTime);
    }
}
