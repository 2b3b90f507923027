// Stand-in for UnityEngine.Coroutine (steps an IEnumerator stack; waits on yield instructions; a WWW on an http url, read at once, is waited on for 10 frames as network time).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        readonly Stack<IEnumerator> stack = new();
        internal bool done;
        object wait;
        int frame = -1;
        float until;

        internal Coroutine(IEnumerator routine)
        {
            if (routine != null) stack.Push(routine); else done = true;
        }

        /// <summary>
        /// A WaitForEndOfFrame falls to the last case and, like a null yield, resumes on a later
        /// frame, whereas Unity resumes it at the end of the same frame.
        /// </summary>
        bool Ready() => Time.frameCount > frame && wait switch
        {
            WaitForSeconds => Time.time >= until,
            Coroutine c => c.done,
            WWW w => w.isDone && (!w.url.StartsWith("http") || Time.frameCount > frame + 10),
            AsyncOperation a => a.isDone,
            _ => true
        };

        internal void Step()
        {
            while (!done)
            {
                if (wait != null || frame >= 0) { if (!Ready()) return; }
                var top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (System.Exception e) { Debug.LogException(e); done = true; return; }
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0) done = true;
                    wait = null; frame = -1;
                    continue;
                }
                var cur = top.Current;
                if (cur is IEnumerator e2) { stack.Push(e2); wait = null; frame = -1; continue; }
                wait = cur; frame = Time.frameCount;
                if (cur is WaitForSeconds ws) until = Time.time + ws.seconds;
                return;
            }
        }
    }
}
