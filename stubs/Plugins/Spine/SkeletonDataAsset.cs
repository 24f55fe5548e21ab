// Stand-in for Spine.Unity's SkeletonDataAsset (Spine runtime not in the repo): an empty asset object.
namespace Spine.Unity
{
    public class SkeletonDataAsset : UnityEngine.Object
    {
    }
}
