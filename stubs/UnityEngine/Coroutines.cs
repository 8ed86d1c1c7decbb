// Stand-in for Unity's engine: the coroutine scheduler.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	internal static class Coroutines
	{
		static readonly List<Coroutine> s_List = new List<Coroutine>();

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null)
			{
				Debug.LogError("StartCoroutine: routine is null");
				return null;
			}
			if (owner.m_Destroyed || !owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { m_Owner = owner, m_Routine = routine, m_MethodName = methodName };
			c.m_Stack.Push(routine);
			s_List.Add(c);
			Advance(c);
			return c;
		}

		static void Advance(Coroutine c)
		{
			while (!c.m_Done)
			{
				IEnumerator top = c.m_Stack.Peek();
				bool moved;
				try
				{
					moved = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e, c.m_Owner);
					c.m_Done = true;
					return;
				}
				if (!moved)
				{
					c.m_Stack.Pop();
					if (c.m_Stack.Count == 0) c.m_Done = true;
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator)
				{
					c.m_Stack.Push((IEnumerator)y);
					continue;
				}
				Wait(c, y);
				return;
			}
		}

		static void Wait(Coroutine c, object y)
		{
			c.m_ResumeFrame = Time.frameCount + 1;
			c.m_ResumeTime = 0f;
			c.m_EndOfFrame = false;
			c.m_WaitFor = null;
			if (y is WaitForSeconds)
				c.m_ResumeTime = Time.time + ((WaitForSeconds)y).m_Seconds;
			else if (y is WaitForEndOfFrame)
			{
				c.m_EndOfFrame = true;
				if (EngineLoop.s_InFrame) c.m_ResumeFrame = Time.frameCount;
			}
			else if (y is Coroutine || y is AsyncOperation)
			{
				c.m_WaitFor = y;
				c.m_ResumeFrame = Time.frameCount;
			}
		}

		static bool Ready(Coroutine c, bool endOfFrame)
		{
			if (c.m_EndOfFrame != endOfFrame || Time.frameCount < c.m_ResumeFrame) return false;
			if (Time.time + 0.0001f < c.m_ResumeTime) return false;
			if (c.m_WaitFor is Coroutine) return ((Coroutine)c.m_WaitFor).m_Done;
			if (c.m_WaitFor is AsyncOperation) return ((AsyncOperation)c.m_WaitFor).isDone;
			return true;
		}

		internal static void Run(bool endOfFrame)
		{
			foreach (Coroutine c in s_List.ToArray())
			{
				if (c.m_Done) continue;
				if (c.m_Owner.m_Destroyed || !c.m_Owner.gameObject.activeInHierarchy) c.m_Done = true;
				else if (Ready(c, endOfFrame)) Advance(c);
			}
			s_List.RemoveAll(c => c.m_Done);
		}

		internal static void Stop(MonoBehaviour owner, Predicate<Coroutine> match)
		{
			foreach (Coroutine c in s_List)
				if (c.m_Owner == (object)owner && match(c)) c.m_Done = true;
		}

		internal static void Clear() { s_List.Clear(); }
	}
}
