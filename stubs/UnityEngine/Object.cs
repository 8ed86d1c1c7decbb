// Stand-in for Unity's engine: Object, the base of everything the scene holds.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Treats an object as null once m_Destroyed is set, and has Instantiate copy GameObjects and
	/// components through Prefabs.Clone.
	/// </summary>
	public class Object
	{
		string m_Name = "";
		internal bool m_Destroyed;
		internal bool m_Destroying;

		public virtual string name { get { return m_Name; } set { m_Name = value ?? ""; } }

		/// <summary>
		/// The ID is the runtime identity hash, which two live objects can share, unlike Unity's
		/// instance IDs, which are unique among loaded objects.
		/// </summary>
		public int GetInstanceID() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

		static bool IsNull(Object o) { return (object)o == null || o.m_Destroyed; }

		public static implicit operator bool(Object o) { return !IsNull(o); }

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object other)
		{
			Object o = other as Object;
			if (other != null && (object)o == null) return false;
			return this == o;
		}

		public override int GetHashCode() { return GetInstanceID(); }

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		internal Object CloneShallow() { return (Object)MemberwiseClone(); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			EngineLoop.QueueDestroy(obj, Time.time + t);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target is Component ? ((Component)target).gameObject : null);
			if (go != null) go.transform.root.gameObject.m_KeepOnLoad = true;
		}

		public static Object Instantiate(Object original)
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject go = original as GameObject;
			if (go != null) return Prefabs.Clone(go);
			Component c = original as Component;
			if (c != null)
			{
				GameObject clone = Prefabs.Clone(c.gameObject);
				return clone.GetComponentAt(c.gameObject.IndexOfComponent(c));
			}
			Object copy = original.CloneShallow();
			copy.name = original.name + "(Clone)";
			return copy;
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

		public static Object FindObjectOfType(Type type)
		{
			foreach (Object o in FindObjectsOfType(type)) return o;
			return null;
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject root in EngineLoop.Roots)
			{
				if (type.IsAssignableFrom(typeof(GameObject)))
				{
					foreach (Transform t in root.transform.SelfAndDescendants())
						if (t.gameObject.activeInHierarchy) found.Add(t.gameObject);
				}
				else
				{
					foreach (Component c in root.GetComponentsInChildren(type, false)) found.Add(c);
				}
			}
			// as Unity: the array's element type is the asked type, so (T[])FindObjectsOfType(typeof(T)) works
			if (!typeof(Object).IsAssignableFrom(type)) return found.ToArray();
			Object[] typed = (Object[])Array.CreateInstance(type, found.Count);
			found.CopyTo(typed);
			return typed;
		}
	}
}
