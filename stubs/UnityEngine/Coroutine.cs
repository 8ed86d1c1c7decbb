// Stand-in for Unity's engine: Coroutine, a running IEnumerator stepped by frames.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal IEnumerator m_Routine;
		internal string m_MethodName;
		internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		internal bool m_Done;
		internal int m_ResumeFrame;
		internal float m_ResumeTime;
		internal bool m_EndOfFrame;
		internal object m_WaitFor;

		internal Coroutine() { }
	}
}
