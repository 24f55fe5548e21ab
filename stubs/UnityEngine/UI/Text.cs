// Stand-in for the Unity engine's UI Text (engine not rebuilt): the text and colour kept.
namespace UnityEngine.UI
{
    public class Text : Graphic
    {
        public string text { get; set; } = "";
    }
}
