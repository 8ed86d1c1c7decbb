// Stand-in for Unity's engine: the frame loop and scene state that the host program drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class EngineLoop
	{
		internal static readonly List<GameObject> s_Roots = new List<GameObject>();
		internal static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		static readonly List<KeyValuePair<Object, float>> s_DestroyQueue = new List<KeyValuePair<Object, float>>();
		internal static bool s_InFrame;
		static string s_PendingLevel;
		static AsyncOperation s_PendingLevelOp;

		public static float FrameTime = 0.04f;
		public static Func<string, bool> SceneBuilder;
		public static string DataFolder = Environment.GetEnvironmentVariable("UNITY_DATA") ?? Path.GetFullPath(Path.Combine("out", "data"));
		public static List<string> ResourceFolders = new List<string>((Environment.GetEnvironmentVariable("UNITY_RESOURCES") ?? "").Split(new[] { Path.PathSeparator }, StringSplitOptions.RemoveEmptyEntries));
		public static string PrefabListFile = Environment.GetEnvironmentVariable("UNITY_PREFAB_LIST");
		public static bool QuitRequested { get; internal set; }

		public static IEnumerable<GameObject> Roots { get { return s_Roots.FindAll(g => !g.m_Destroyed); } }

		public static GameObject CreatePlaceholder(string name, params Type[] scripts)
		{
			GameObject go = new GameObject(name);
			go.m_PlaceholderDepth = 0;
			foreach (Type t in scripts) go.AddComponent(t);
			return go;
		}

		/// 场景里的脚本也像预制列表那样写: "field=N; child>Method"
		public static void Configure(MonoBehaviour mb, string spec)
		{
			Placeholders.Configure(mb, spec, mb.gameObject.m_PlaceholderDepth);
		}

		public static void Step()
		{
			s_InFrame = true;
			Time.frameCount++;
			try
			{
				foreach (MonoBehaviour mb in s_Behaviours.ToArray())
				{
					if (mb.m_Started || !mb.m_Awoken || !mb.m_Enabled || mb.m_Destroyed || !mb.gameObject.IsLive) continue;
					mb.m_Started = true;
					IEnumerator routine = Call(mb, "Start") as IEnumerator;
					if (routine != null) Coroutines.Start(mb, routine, "Start");
				}
				RunPhase("Update");
				Invokes.Run();
				Coroutines.Run(false);
				RunPhase("LateUpdate");
				Coroutines.Run(true);
				ProcessDestroys();
				if (s_PendingLevel != null) LoadLevelNow();
				s_Behaviours.RemoveAll(mb => mb.m_Destroyed);
			}
			finally
			{
				s_InFrame = false;
				Time.Advance(FrameTime);
			}
		}

		public static void Reset()
		{
			foreach (GameObject root in s_Roots.ToArray()) DestroyNow(root);
			s_Roots.Clear();
			s_Behaviours.Clear();
			s_DestroyQueue.Clear();
			Coroutines.Clear();
			Invokes.Clear();
			Prefabs.Clear();
			s_PendingLevel = null;
			s_PendingLevelOp = null;
			QuitRequested = false;
			Application.loadedLevelName = "";
			Time.Reset();
			Random.seed = 0;
			PlayerPrefs.Forget();
		}

		static void RunPhase(string method)
		{
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
				if (mb.m_Started && mb.m_Enabled && !mb.m_Destroyed && mb.gameObject.IsLive) Call(mb, method);
		}

		internal static object Call(MonoBehaviour mb, string method)
		{
			return Messages.Has(mb, method) ? Messages.Invoke(mb, method, null) : null;
		}

		internal static void Wake(MonoBehaviour mb)
		{
			mb.m_Awoken = true;
			Call(mb, "Awake");
			if (mb.m_Enabled && !mb.m_Destroyed && mb.gameObject.IsLive) Call(mb, "OnEnable");
		}

		internal static void ChangeLiveness(Transform top, Action change)
		{
			List<KeyValuePair<GameObject, bool>> before = new List<KeyValuePair<GameObject, bool>>();
			foreach (Transform t in top.SelfAndDescendants()) before.Add(new KeyValuePair<GameObject, bool>(t.gameObject, t.gameObject.IsLive));
			change();
			foreach (KeyValuePair<GameObject, bool> p in before)
			{
				GameObject go = p.Key;
				if (go.IsLive == p.Value) continue;
				foreach (Component c in go.m_Components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null || mb.m_Destroyed) continue;
					if (p.Value)
					{
						if (mb.m_Awoken && mb.m_Enabled) Call(mb, "OnDisable");
						Coroutines.Stop(mb, r => true);
					}
					else if (!go.IsLive) break;
					else if (!mb.m_Awoken) Wake(mb);
					else if (mb.m_Enabled) Call(mb, "OnEnable");
				}
			}
		}

		internal static void QueueDestroy(Object obj, float time)
		{
			s_DestroyQueue.Add(new KeyValuePair<Object, float>(obj, time));
		}

		static void ProcessDestroys()
		{
			foreach (KeyValuePair<Object, float> p in s_DestroyQueue.ToArray())
			{
				if (Time.time + 0.0001f < p.Value) continue;
				s_DestroyQueue.Remove(p);
				DestroyNow(p.Key);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.m_Destroyed || obj.m_Destroying) return;
			obj.m_Destroying = true;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				List<GameObject> all = new List<GameObject>();
				foreach (Transform t in go.transform.SelfAndDescendants()) all.Add(t.gameObject);
				foreach (GameObject g in all)
					foreach (MonoBehaviour mb in g.GetComponents<MonoBehaviour>())
						if (mb.m_Awoken && mb.m_Enabled && g.IsLive) Call(mb, "OnDisable");
				foreach (GameObject g in all)
					foreach (MonoBehaviour mb in g.GetComponents<MonoBehaviour>())
						if (mb.m_Awoken) Call(mb, "OnDestroy");
				foreach (GameObject g in all)
				{
					g.m_Destroyed = true;
					foreach (Component c in g.m_Components) c.m_Destroyed = true;
				}
				if (go.transform.m_Parent != null) go.transform.m_Parent.m_Children.Remove(go.transform);
				else s_Roots.Remove(go);
				return;
			}
			Component comp = obj as Component;
			if (comp is Transform)
			{
				obj.m_Destroying = false;
				Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
				return;
			}
			MonoBehaviour b = comp as MonoBehaviour;
			if (b != null && b.m_Awoken)
			{
				if (b.m_Enabled && b.gameObject.IsLive) Call(b, "OnDisable");
				Call(b, "OnDestroy");
			}
			if (comp != null) comp.gameObject.m_Components.Remove(comp);
			obj.m_Destroyed = true;
		}

		internal static AsyncOperation LoadLevel(string name)
		{
			s_PendingLevel = name;
			s_PendingLevelOp = new AsyncOperation();
			return s_PendingLevelOp;
		}

		static void LoadLevelNow()
		{
			string level = s_PendingLevel;
			AsyncOperation op = s_PendingLevelOp;
			s_PendingLevel = null;
			foreach (GameObject root in s_Roots.ToArray())
				if (!root.m_KeepOnLoad) DestroyNow(root);
			Application.loadedLevelName = level;
			Time.OnLevelLoaded();
			if (SceneBuilder == null || !SceneBuilder(level))
				Debug.LogError("Level '" + level + "' (-1) couldn't be loaded because it has not been added to the build settings.");
			op.isDone = true;
		}
	}
}
