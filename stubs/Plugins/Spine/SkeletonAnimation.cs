// Stand-in for Spine.Unity's SkeletonAnimation (Spine runtime not in the repo): no rendering, keeps its state and skeleton.
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonAnimation : MonoBehaviour
    {
        public SkeletonDataAsset skeletonDataAsset;
        [System.NonSerialized] Spine.AnimationState state;
        [System.NonSerialized] Skeleton skel;

        public Spine.AnimationState AnimationState => state ?? (state = new Spine.AnimationState());
        public Skeleton skeleton => skel ?? (skel = new Skeleton());

        public void Initialize(bool overwrite)
        {
            if (overwrite)
            {
                state = null;
                skel = null;
            }
        }
    }
}
