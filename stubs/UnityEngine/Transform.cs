// Stand-in for the Unity engine's Transform and RectTransform (engine not rebuilt): a 2D hierarchy, world = parent * (T * Rz * S), z added.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform p;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 lp, le, ls = Vector3.one;

        public Transform parent => p;
        public Transform root => p is null ? this : p.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public Vector3 localPosition { get => lp; set => lp = value; }
        public Vector3 localScale { get => ls; set => ls = value; }
        public Vector3 localEulerAngles { get => le; set => le = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z)); }
        public Vector3 eulerAngles
        {
            get => new Vector3(le.x, le.y, Wrap(Angle));
            set => localEulerAngles = new Vector3(value.x, value.y, value.z - (p is null ? 0 : p.Angle));
        }
        public Vector3 position
        {
            get => p is null ? lp : p.TransformPoint(lp);
            set => lp = p is null ? value : p.InverseTransformPoint(value);
        }
        public Vector3 lossyScale => p is null ? ls : Scale(p.lossyScale, ls);
        float Angle => le.z + (p is null ? 0 : p.Angle);

        public void SetParent(Transform parent) => SetParent(parent, true);

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Vector3 pos = position, scale = lossyScale;
            float angle = Angle;
            bool was = go.activeInHierarchy;
            p?.children.Remove(this);
            p = parent;
            parent?.children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                localEulerAngles = new Vector3(le.x, le.y, angle - (p is null ? 0 : p.Angle));
                Vector3 ps = p is null ? Vector3.one : p.lossyScale;
                ls = new Vector3(Div(scale.x, ps.x, ls.x), Div(scale.y, ps.y, ls.y), Div(scale.z, ps.z, ls.z));
            }
            if (was != go.activeInHierarchy) EngineLoop.Refresh(go);
        }

        public void Translate(Vector3 translation) => position += Rotate(translation, Angle);

        public void SetAsLastSibling()
        {
            // A root does not move here, whereas Unity reorders root objects among the scene's
            // roots.
            if (p is null) return;
            p.children.Remove(this);
            p.children.Add(this);
        }

        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
                if ((t = t.children.Find(c => c.name == part)) is null) return null;
            return t;
        }

        internal Vector3 TransformPoint(Vector3 v)
        {
            // Only the z angle turns the point and z is not scaled; Unity's TransformPoint also
            // uses the x and y angles and the z scale.
            Vector3 r = Rotate(new Vector3(v.x * ls.x, v.y * ls.y, v.z), le.z) + lp;
            return p is null ? r : p.TransformPoint(r);
        }

        internal Vector3 InverseTransformPoint(Vector3 v)
        {
            if (!(p is null)) v = p.InverseTransformPoint(v);
            Vector3 r = Rotate(v - lp, -le.z);
            return new Vector3(Div(r.x, ls.x, 0), Div(r.y, ls.y, 0), r.z);
        }

        internal void Copy(Transform src, Transform parent)
        {
            lp = src.lp; le = src.le; ls = src.ls;
            p = parent;
            parent?.children.Add(this);
        }

        static Vector3 Rotate(Vector3 v, float degrees)
        {
            double a = degrees * Math.PI / 180, c = Math.Cos(a), s = Math.Sin(a);
            return new Vector3((float)(v.x * c - v.y * s), (float)(v.x * s + v.y * c), v.z);
        }

        static float Wrap(float a) { a %= 360; return a < 0 ? a + 360 : a; }
        static float Div(float a, float b, float ifZero) => b == 0 ? ifZero : a / b;
        static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
    }

    /// <summary>
    /// Adds nothing to Transform here, whereas Unity's RectTransform carries anchors, pivot and
    /// size.
    /// </summary>
    public class RectTransform : Transform { }
}
