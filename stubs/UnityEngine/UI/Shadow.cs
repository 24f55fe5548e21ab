// Stand-in for the Unity engine's UI Shadow and Outline effects (engine not rebuilt): the effect colour kept.
namespace UnityEngine.UI
{
    public class Shadow : MonoBehaviour
    {
        public Color effectColor { get; set; } = new Color(0, 0, 0, 0.5f);
    }

    public class Outline : Shadow { }
}
