// Stand-in for Spine's AnimationState (Spine runtime not in the repo): keeps the name of the current animation.
using UnityEngine;

namespace Spine
{
    public class AnimationState
    {
        public string animationName;
        int setCount;

        public void SetAnimation(int trackIndex, string animationName, bool loop)
        {
            setCount++;
            this.animationName = animationName;
        }

        // The queued animation becomes current after the delay unless another is set first.
        public void AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            int queuedAt = setCount;
            EngineLoop.AddTicker(() =>
            {
                if (setCount != queuedAt) return false;
                if ((delay -= Time.deltaTime) > 0f) return true;
                SetAnimation(trackIndex, animationName, loop);
                return false;
            });
        }
    }
}
