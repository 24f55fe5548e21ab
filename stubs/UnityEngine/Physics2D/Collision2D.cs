// Stand-in for the Unity engine's Collision2D (engine not rebuilt): the other side of a contact.
namespace UnityEngine
{
    public class Collision2D
    {
        internal Collision2D(Collider2D other) { collider = other; }

        public Collider2D collider { get; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }
}
