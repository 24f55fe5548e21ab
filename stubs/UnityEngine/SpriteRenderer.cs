// Stand-in for the Unity engine's SpriteRenderer (engine not rebuilt): sprite, colour and sorting order kept, nothing drawn.
namespace UnityEngine
{
    public class SpriteRenderer : Component
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public int sortingOrder { get; set; }
    }
}
