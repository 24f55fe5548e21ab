// Stand-in for the Unity engine's UI Graphic (engine not rebuilt): the base of Text, Image and RawImage; nothing is drawn.
namespace UnityEngine.UI
{
    public abstract class Graphic : MonoBehaviour
    {
        public Color color { get; set; } = Color.white;
    }
}
