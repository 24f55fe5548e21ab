// Stand-in for the Unity engine's coroutines (engine not rebuilt): Coroutine and the yield instructions, resumed by EngineLoop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForSecondsRealtime : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSecondsRealtime(float time) { seconds = time; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        static readonly List<Coroutine> all = new List<Coroutine>();
        readonly MonoBehaviour owner;
        readonly IEnumerator routine;
        object wait;
        double until;
        int frame;
        bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
            all.Add(this);
            Step();
        }

        void Step()
        {
            frame = Time.frame;
            try
            {
                if (routine.MoveNext())
                {
                    wait = routine.Current;
                    if (wait is WaitForSeconds s) until = Time.now + s.seconds;
                    else if (wait is WaitForSecondsRealtime r) until = Time.real + r.seconds;
                    else if (wait is IEnumerator nested) wait = new Coroutine(owner, nested);
                    return;
                }
            }
            catch (Exception e) { Console.Error.WriteLine(e); }
            done = true;
            foreach (Coroutine c in all.ToArray()) if (!c.done && c.wait == this) c.Step();
        }

        bool Ready(bool endOfFrame)
        {
            if (wait is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame || frame == Time.frame) return false;
            switch (wait)
            {
                case WaitForSeconds _: return Time.now >= until - 1e-6;
                case WaitForSecondsRealtime _: return Time.real >= until - 1e-6;
                case Coroutine c: return c.done;
                case WWW w: w.Wait(); return true;
                default: return true;
            }
        }

        internal static void Resume(bool endOfFrame)
        {
            foreach (Coroutine c in all.ToArray()) if (!c.done && c.Ready(endOfFrame)) c.Step();
            all.RemoveAll(c => c.done);
        }

        internal static void Stop(MonoBehaviour owner)
        {
            foreach (Coroutine c in all) if (ReferenceEquals(c.owner, owner)) c.done = true;
        }
    }
}
