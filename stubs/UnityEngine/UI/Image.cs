// Stand-in for the Unity engine's UI Image (engine not rebuilt): sprite, fill amount and colour kept.
namespace UnityEngine.UI
{
    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
        public float fillAmount { get; set; } = 1f;
        public void SetNativeSize() { }
    }
}
