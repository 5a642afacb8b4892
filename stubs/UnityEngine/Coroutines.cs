// Stand-in for Unity's coroutines and yield instructions.
using System;
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal bool done;
        int yieldFrame;
        object waitingFor;
        double resumeTime;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; }

        internal void Stop() { done = true; if (waitingFor is Coroutine c) c.Stop(); }

        internal bool WaitsForEndOfFrame => waitingFor is WaitForEndOfFrame;

        // Whether the routine may go on in this frame's coroutine (or end-of-frame) pass.
        internal bool Ready(bool endOfFrame)
        {
            if (done || WaitsForEndOfFrame != endOfFrame) return false;
            switch (waitingFor)
            {
                case WaitForEndOfFrame _: return Time.frameCount >= yieldFrame;
                case Coroutine c: return c.done;
                case WaitForSeconds _: return Time.frameCount > yieldFrame && Time.timeDouble >= resumeTime - 1e-6;
                case CustomYieldInstruction cy: return Time.frameCount > yieldFrame && !cy.keepWaiting;
                case AsyncOperation op: return Time.frameCount > yieldFrame && op.isDone;
                default: return Time.frameCount > yieldFrame;
            }
        }

        internal void Advance()
        {
            while (!done)
            {
                bool more;
                try { more = routine.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); done = true; return; }
                if (!more) { done = true; return; }
                object cur = routine.Current;
                if (cur is IEnumerator nested && !(cur is CustomYieldInstruction)) cur = owner.StartCoroutine(nested);
                waitingFor = cur;
                yieldFrame = Time.frameCount;
                if (cur is WaitForEndOfFrame && World.inEndOfFrame) yieldFrame++;
                if (cur is WaitForSeconds w) resumeTime = Time.timeDouble + w.seconds;
                if (!(cur is Coroutine c && c.done)) return;
            }
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly float until;
        public WaitForSecondsRealtime(float time) { until = Time.unscaledTime + time; }
        /// <summary>
        /// The wait counts Time.unscaledTime with a 1e-5 second tolerance, whereas Unity's
        /// WaitForSecondsRealtime counts Time.realtimeSinceStartup.
        /// </summary>
        public override bool keepWaiting => Time.unscaledTime < until - 1e-5f;
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }
}
