// Stand-in for the Unity engine's TextMesh (engine not rebuilt): the text kept, nothing drawn.
namespace UnityEngine
{
    public class TextMesh : Component
    {
        public string text { get; set; } = "";
    }
}
