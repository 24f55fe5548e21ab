// Stand-in for Spine's Skeleton (Spine runtime not in the repo): keeps the name of the skin set.
namespace Spine
{
    public class Skeleton
    {
        public string skinName;

        public void SetSkin(string skinName)
        {
            this.skinName = skinName;
        }
    }
}
