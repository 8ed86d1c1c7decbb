// Stand-in for Unity's engine: Invoke and InvokeRepeating, stepped by frames.
using System.Collections.Generic;

namespace UnityEngine
{
	internal static class Invokes
	{
		class Entry
		{
			public MonoBehaviour owner;
			public string method;
			public float time;
			public float repeat;
			public int minFrame;
			public bool cancelled;
		}

		static readonly List<Entry> s_List = new List<Entry>();

		internal static void Add(MonoBehaviour owner, string method, float time, float repeat)
		{
			s_List.Add(new Entry { owner = owner, method = method, time = Time.time + time, repeat = repeat, minFrame = Time.frameCount + 1 });
		}

		internal static void Cancel(MonoBehaviour owner, string method)
		{
			foreach (Entry e in s_List)
				if (e.owner == (object)owner && (method == null || e.method == method)) e.cancelled = true;
			s_List.RemoveAll(e => e.cancelled);
		}

		internal static void Run()
		{
			foreach (Entry e in s_List.ToArray())
			{
				if (e.cancelled) continue;
				if (e.owner.m_Destroyed) { e.cancelled = true; continue; }
				if (Time.frameCount < e.minFrame || Time.time + 0.0001f < e.time) continue;
				if (e.repeat > 0f) e.time += e.repeat;
				else e.cancelled = true;
				Messages.Invoke(e.owner, e.method, null);
			}
			s_List.RemoveAll(e => e.cancelled);
		}

		internal static void Clear() { s_List.Clear(); }
	}
}
