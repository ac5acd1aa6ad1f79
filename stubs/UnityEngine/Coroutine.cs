// Stand-in for the Unity engine: coroutines (yield null, WaitForSeconds in scaled game time, nested
// enumerators and coroutines).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal bool m_Done;
        internal int m_StartFrame;
        Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        float m_WaitUntil;
        Coroutine m_WaitFor;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_Owner = owner;
            m_StartFrame = Engine.FrameCount;
            m_Stack.Push(routine);
        }

        internal void Step()
        {
            if (m_Done || Time.time < m_WaitUntil || (m_WaitFor != null && !m_WaitFor.m_Done)) return;
            m_WaitFor = null;
            while (m_Stack.Count > 0 && !m_Done)
            {
                IEnumerator top = m_Stack.Peek();
                if (!top.MoveNext())
                {
                    m_Stack.Pop();
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested)
                {
                    m_Stack.Push(nested);
                    continue;
                }
                if (current is WaitForSeconds wait) m_WaitUntil = Time.time + wait.m_Seconds;
                if (current is Coroutine other) m_WaitFor = other;
                return;
            }
            m_Done = true;
        }
    }
}
