// Stand-in for the Unity engine: coroutines and Invoke, run on the host's clock. A coroutine runs
// to its first yield at once; null waits a frame, WaitForSeconds scaled time, WaitForSecondsRealtime
// real time, WaitUntil a condition, a nested IEnumerator or Coroutine its end.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Coroutines
    {
        static readonly List<Coroutine> running = new List<Coroutine>();
        static readonly List<(MonoBehaviour owner, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();

        internal static void Clear() { running.Clear(); invokes.Clear(); }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.Log("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            running.Add(co);
            Advance(co);
            return co;
        }

        internal static void Stop(Coroutine co)
        {
            if (co == null) return;
            co.done = true;
            running.Remove(co);
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine co in running.ToArray())
                if (co.owner == (object)owner) Stop(co);
        }

        internal static void Invoke(MonoBehaviour owner, string method, float time) => invokes.Add((owner, method, Time.time + time));

        static bool Ready(Coroutine co)
        {
            switch (co.waiting)
            {
                case WaitForSeconds _: return Time.time >= co.until;
                case WaitForSecondsRealtime _: return Time.unscaledTime >= co.until;
                case WaitUntil w: return w.predicate();
                case Coroutine inner: return inner.done;
                // Every other yield value, null included, waits for a later frame; Unity treats
                // most values this way too, but resumes a WaitForEndOfFrame at the end of the same
                // frame, which this switch does not single out.
                default: return Time.frameCount > co.frame;
            }
        }

        /// <summary>Resumes the coroutines whose wait is over (after Update, as in Unity) and due Invokes.</summary>
        internal static void Step()
        {
            foreach (Coroutine co in running.ToArray())
            {
                if (co.done) continue;
                bool ready;
                try { ready = Ready(co); }
                catch (Exception e) { Host.Fail(e, co.owner + " coroutine wait"); Stop(co); continue; }
                if (ready) Advance(co);
            }
            foreach (var inv in invokes.ToArray())
            {
                if (Time.time < inv.at) continue;
                invokes.Remove(inv);
                if (!inv.owner) continue;
                MethodInfo m = Host.Find(inv.owner.GetType(), inv.method);
                if (m != null) Host.Call(inv.owner, m, null);
            }
        }

        static void Advance(Coroutine co)
        {
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Host.Fail(e, co.owner + " coroutine"); Stop(co); return; }
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) Stop(co);
                    continue;
                }
                object y = top.Current;
                co.waiting = y;
                co.frame = Time.frameCount;
                switch (y)
                {
                    case IEnumerator nested: co.stack.Push(nested); continue;
                    case WaitForSeconds w: co.until = Time.time + w.seconds; break;
                    case WaitForSecondsRealtime r: co.until = Time.unscaledTime + r.seconds; break;
                }
                return;
            }
        }
    }
}
