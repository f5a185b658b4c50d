// Stand-in for the Unity engine's Coroutine: an iterator stepped by the host's frame loop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        object waitOn;
        double waitUntil;
        int yieldFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        internal bool Ready
        {
            get
            {
                if (done || yieldFrame == Time.frameCount) return false;
                // Besides the cases listed here, every yielded value resumes on a later frame,
                // null included. Unity instead resumes WaitForEndOfFrame late in the same frame
                // and WaitForFixedUpdate after a physics step.
                switch (waitOn)
                {
                    case WaitForSeconds _: return Time.t >= waitUntil - 1e-6;
                    case Coroutine c: return c.done;
                    case AsyncOperation op: return op.isDone;
                    case WWW w: return w.WaitDone();
                    default: return true;
                }
            }
        }

        // runs the iterator (and nested ones) up to its next yield
        internal void Advance()
        {
            while (!done)
            {
                var top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); Stop(); return; }
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0) { Stop(); return; }
                    continue;
                }
                var y = top.Current;
                if (y is IEnumerator nested) { stack.Push(nested); continue; }
                waitOn = y;
                yieldFrame = Time.frameCount;
                if (y is WaitForSeconds w) waitUntil = Time.t + w.seconds;
                return;
            }
        }

        internal void Stop()
        {
            done = true;
            stack.Clear();
        }
    }
}
