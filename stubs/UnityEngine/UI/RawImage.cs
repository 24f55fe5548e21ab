// Stand-in for the Unity engine's UI RawImage (engine not rebuilt): the texture kept.
namespace UnityEngine.UI
{
    public class RawImage : Graphic
    {
        public Texture texture { get; set; }
    }
}
