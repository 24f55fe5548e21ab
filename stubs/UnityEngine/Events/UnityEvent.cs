// Stand-in for the Unity engine's UnityEvent (engine not rebuilt): listeners called in order; in an Instantiate copy,
// listeners on objects of the copied tree call the copies, as Unity's persistent listeners do.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public abstract class UnityEventBase
    {
        readonly List<Delegate> calls = new List<Delegate>();

        protected void Add(Delegate call) => calls.Add(call);

        protected void Call(params object[] args)
        {
            foreach (Delegate call in calls.ToArray())
            {
                try { call.DynamicInvoke(args); }
                catch (System.Reflection.TargetInvocationException e) { Console.Error.WriteLine(e.InnerException); }
            }
        }

        internal UnityEventBase Copy(Dictionary<Object, Object> map)
        {
            var copy = (UnityEventBase)Activator.CreateInstance(GetType(), true);
            foreach (Delegate call in calls)
                copy.calls.Add(call.Target is Object o && map.TryGetValue(o, out Object n) ? Delegate.CreateDelegate(call.GetType(), n, call.Method) : call);
            return copy;
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => Add(call);
        public void Invoke() => Call();
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => Add(call);
        public void Invoke(T0 arg0) => Call(arg0);
    }
}
