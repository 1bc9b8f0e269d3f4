// Stand-in for the game engine (UnityEngine): a running coroutine. It waits on what it yields:
// null for a frame, WaitForSeconds, a nested IEnumerator or Coroutine, or an AsyncOperation.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_owner;
        private readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
        private object m_waitingOn;
        private float m_waitUntil;
        internal bool m_done;
        private bool m_stepping;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_owner = owner;
            m_stack.Push(routine);
        }

        internal void Stop()
        {
            m_done = true;
            m_stack.Clear();
        }

        private bool IsWaiting()
        {
            switch (m_waitingOn)
            {
                case null:
                    return false;
                case WaitForSeconds _:
                    return Time.time < m_waitUntil;
                case Coroutine inner:
                    return !inner.m_done;
                case AsyncOperation op:
                    return !op.isDone;
                // Any other yielded object resumes on the next step, so WaitForEndOfFrame waits a
                // whole frame here, whereas Unity resumes it at the end of the same frame.
                default:
                    return false;
            }
        }

        /// <summary>Runs the coroutine up to its next yield that waits.</summary>
        internal void Step()
        {
            if (m_done || m_stepping || IsWaiting())
            {
                return;
            }
            m_waitingOn = null;
            m_stepping = true;
            try
            {
                while (m_stack.Count > 0)
                {
                    IEnumerator top = m_stack.Peek();
                    if (!top.MoveNext())
                    {
                        m_stack.Pop();
                        continue;
                    }
                    object current = top.Current;
                    if (current is IEnumerator nested)
                    {
                        m_stack.Push(nested);
                        continue;
                    }
                    m_waitingOn = current;
                    if (current is WaitForSeconds wait)
                    {
                        m_waitUntil = Time.time + wait.m_seconds;
                    }
                    if (current is Coroutine || current is AsyncOperation)
                    {
                        if (!IsWaiting())
                        {
                            continue;
                        }
                    }
                    return;
                }
                m_done = true;
                m_owner.m_coroutines.Remove(this);
            }
            catch (System.Exception e)
            {
                Debug.LogException(e);
                Stop();
                m_owner.m_coroutines.Remove(this);
            }
            finally
            {
                m_stepping = false;
            }
        }
    }
}
