// Stand-in for the Unity engine's Object (engine not rebuilt): name, Unity's null rules, Instantiate as a deep copy, Destroy, FindObjectOfType.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool destroyed;
        [NonSerialized] string objectName = "";

        public virtual string name { get => objectName; set => objectName = value; }

        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) { bool x = a, y = b; return x && y ? ReferenceEquals(a, b) : x == y; }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && !this;
        public override int GetHashCode() => base.GetHashCode();

        public static Object Instantiate(Object original) => Clone(original);
        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original);
        public static void Destroy(Object obj) { if (obj) EngineLoop.destroyQueue.Add(obj); }
        /// <summary>
        /// This does nothing in this stub, where no scene load ever clears the scene list, whereas
        /// Unity moves the object into a scene that is kept across loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }
        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject g in EngineLoop.scene)
                if (g.activeInHierarchy)
                    foreach (Component c in g.components)
                        if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        // Instantiate: copy the tree, then the fields (references into the tree point at the copies), then Awake/OnEnable.
        static readonly Assembly engine = typeof(Object).Assembly;

        static Object Clone(Object original)
        {
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var copied = new List<Component>();
            // Anything other than a GameObject or a Component fails this cast, whereas Unity's
            // Instantiate also clones other objects such as assets.
            GameObject root = CopyTree(original as GameObject ?? ((Component)original).gameObject, null, map, copied);
            foreach (Component c in copied) CopyFields(c, map[c], map);
            EngineLoop.Refresh(root);
            return map[original];
        }

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<Component> copied)
        {
            // Every copy keeps its source's name in this stub, whereas Unity appends "(Clone)" to
            // the name of the instantiated root.
            var g = new GameObject(src.name, src.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
            g.active = src.active;
            g.tag = src.tag;
            g.transform.Copy(src.transform, parent);
            map[src] = g;
            map[src.transform] = g.transform;
            foreach (Component c in src.components)
            {
                if (c is Transform) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.go = g;
                g.components.Add(n);
                map[c] = n;
                copied.Add(c);
            }
            foreach (Transform child in src.transform.children) CopyTree(child.gameObject, g.transform, map, copied);
            return g;
        }

        // Engine types copy every field but [NonSerialized] ones; scripts copy what Unity serializes.
        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (!f.IsDefined(typeof(NonSerializedAttribute)) && (t.Assembly == engine || Saved(f)))
                        f.SetValue(to, CopyValue(f.GetValue(from), f.FieldType, map));
        }

        static bool Saved(FieldInfo f) => (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && Serializable(f.FieldType, true);

        static bool Serializable(Type t, bool outer)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || typeof(Events.UnityEventBase).IsAssignableFrom(t)) return true;
            if (t.IsArray) return outer && t.GetArrayRank() == 1 && Serializable(t.GetElementType(), false);
            if (IsList(t)) return outer && Serializable(t.GetGenericArguments()[0], false);
            return t.IsValueType && t.Assembly == engine || Custom(t);
        }

        static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);

        static bool Custom(Type t) => t.IsClass && !t.IsArray && t.IsDefined(typeof(SerializableAttribute), false)
            && t.Assembly != engine && t.Assembly != typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(t);

        static object CopyValue(object v, Type t, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out Object n) ? n : o;
            if (v is Events.UnityEventBase e) return e.Copy(map);
            if (t.IsArray && t.GetArrayRank() == 1)
            {
                Type et = t.GetElementType();
                Array src = (Array)v ?? Array.CreateInstance(et, 0), a = Array.CreateInstance(et, src.Length);
                for (int i = 0; i < a.Length; i++) a.SetValue(CopyValue(src.GetValue(i), et, map), i);
                return a;
            }
            if (IsList(t))
            {
                var list = (IList)Activator.CreateInstance(t);
                if (v != null) foreach (object x in (IList)v) list.Add(CopyValue(x, t.GetGenericArguments()[0], map));
                return list;
            }
            // A null custom-class field stays null in the copy, whereas Unity's serializer has no
            // null for such classes and gives the copy a new instance.
            if (v == null || !Custom(v.GetType())) return v;
            object copy = Activator.CreateInstance(v.GetType(), true);
            CopyFields(v, copy, map);
            return copy;
        }
    }
}
