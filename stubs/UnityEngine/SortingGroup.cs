// Stand-in for the Unity engine's SortingGroup (engine not rebuilt): the sorting order kept.
namespace UnityEngine.Rendering
{
    public sealed class SortingGroup : Behaviour
    {
        public int sortingOrder { get; set; }
    }
}
