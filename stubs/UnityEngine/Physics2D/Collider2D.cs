// Stand-in for the Unity engine's 2D colliders (engine not rebuilt): circle and axis-aligned box shapes in world space.
using System;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }

        internal Vector2 Center() => transform.TransformPoint(offset);

        internal Rigidbody2D Body()
        {
            for (Transform t = transform; !(t is null); t = t.p)
                if (t.go.GetComponent<Rigidbody2D>() is Rigidbody2D rb) return rb;
            return null;
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;

        internal float WorldRadius()
        {
            Vector3 s = transform.lossyScale;
            return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(1, 1);

        /// <summary>
        /// Half-size comes from scale only, so the box stays axis-aligned here, whereas Unity's
        /// BoxCollider2D turns with its transform's rotation.
        /// </summary>
        internal Vector2 Half()
        {
            Vector3 s = transform.lossyScale;
            return new Vector2(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y)) / 2;
        }
    }
}
