// Part of the Unity engine stand-in (not the real engine): Coroutine and the yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_owner;
        internal IEnumerator m_root;
        internal string m_name;
        internal readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
        internal bool m_done;
        internal Host.Wait m_wait;
        internal int m_waitFrame;
        internal double m_waitTime;
        internal object m_waitObj;
        internal Coroutine() { }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        float m_end = -1f;
        public float waitTime { get; set; }
        public WaitForSecondsRealtime(float time) { waitTime = time; }
        public override bool keepWaiting
        {
            get
            {
                if (m_end < 0f) m_end = Time.realtimeSinceStartup + waitTime;
                bool wait = Time.realtimeSinceStartup < m_end;
                if (!wait) m_end = -1f;
                return wait;
            }
        }
        public override void Reset() { m_end = -1f; }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> m_predicate;
        public WaitUntil(Func<bool> predicate) { m_predicate = predicate; }
        public override bool keepWaiting => !m_predicate();
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> m_predicate;
        public WaitWhile(Func<bool> predicate) { m_predicate = predicate; }
        public override bool keepWaiting => m_predicate();
    }

    public class AsyncOperation : YieldInstruction
    {
        /// <summary>
        /// This starts true here, so a new operation counts as finished at once and a completed
        /// handler runs on subscription. In Unity, isDone turns true only when the engine's work
        /// ends.
        /// </summary>
        public bool isDone { get; internal set; } = true;
        /// <summary>
        /// This is only 0 or 1 here, while Unity reports in-between values during loading.
        /// </summary>
        public float progress => isDone ? 1f : 0f;
        public int priority { get; set; }
        public bool allowSceneActivation { get; set; } = true;
        public event Action<AsyncOperation> completed
        {
            add { if (isDone) value?.Invoke(this); else m_completed += value; }
            remove { m_completed -= value; }
        }
        Action<AsyncOperation> m_completed;
        internal void Complete() { isDone = true; var c = m_completed; m_completed = null; c?.Invoke(this); }
    }
}
