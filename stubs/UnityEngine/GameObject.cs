// Stand-in for Unity's engine: GameObject.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		readonly Transform m_Transform;
		internal readonly List<Component> m_Components = new List<Component>();
		internal bool m_ActiveSelf = true;
		internal bool m_KeepOnLoad;
		internal bool m_IsAsset;
		internal int m_PlaceholderDepth = -1;
		internal bool m_ScriptField;	// 脚本字段的空白子物体 (身上是那个字段的脚本)
		string m_Tag = "Untagged";

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, false) { }

		internal GameObject(string name, bool asset)
		{
			this.name = name;
			m_IsAsset = asset;
			m_Transform = new Transform();
			m_Transform.m_GameObject = this;
			m_Components.Add(m_Transform);
			if (!asset) EngineLoop.s_Roots.Add(this);
		}

		public Transform transform { get { return m_Transform; } }
		public GameObject gameObject { get { return this; } }
		public int layer { get; set; }
		/// <summary>
		/// Any string is accepted here; Unity throws if the tag is not defined in the project.
		/// </summary>
		public string tag { get { return m_Tag; } set { m_Tag = value; } }
		public bool activeSelf { get { return m_ActiveSelf; } }

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = m_Transform; t != null; t = t.m_Parent)
					if (!t.gameObject.m_ActiveSelf) return false;
				return true;
			}
		}

		internal bool IsLive { get { return !m_Destroyed && activeInHierarchy && !m_Transform.root.gameObject.m_IsAsset; } }
		internal bool IsPlaceholder { get { return m_PlaceholderDepth >= 0; } }

		public Collider collider { get { return GetComponent<Collider>(); } }

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value) return;
			EngineLoop.ChangeLiveness(m_Transform, () => m_ActiveSelf = value);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type componentType)
		{
			if (m_Destroyed) throw new MissingReferenceException("The object of type 'GameObject' has been destroyed but you are still trying to access it.");
			if (componentType == typeof(Transform)) return m_Transform;
			if (componentType.IsAbstract || !typeof(Component).IsAssignableFrom(componentType))
			{
				Debug.LogError("AddComponent asking for invalid type " + componentType.Name);
				return null;
			}

			Component c = (Component)RuntimeHelpers.GetUninitializedObject(componentType);
			c.m_GameObject = this;
			ConstructorInfo ctor = componentType.GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, null, Type.EmptyTypes, null);
			try
			{
				if (ctor != null) ctor.Invoke(c, null);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
			m_Components.Add(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				if (IsPlaceholder) Placeholders.FillFields(mb, m_PlaceholderDepth);
				EngineLoop.s_Behaviours.Add(mb);
				if (IsLive) EngineLoop.Wake(mb);
			}
			return c;
		}

		internal Component FindComponent(Type type)
		{
			foreach (Component c in m_Components)
				if (!c.m_Destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}

		internal Component GetComponentAt(int index) { return m_Components[index]; }
		internal int IndexOfComponent(Component c) { return m_Components.IndexOf(c); }

		public Component GetComponent(Type type)
		{
			Component c = FindComponent(type);
			// Unlike Unity, whose GetComponent never adds anything, an object with IsPlaceholder
			// set gets a missing component added when Placeholders.MayAdd and
			// Placeholders.Concrete allow it.
			if (c == null && IsPlaceholder && !m_Destroyed && Placeholders.MayAdd(this, type))
			{
				Type concrete = Placeholders.Concrete(type);
				if (concrete != null) c = AddComponent(concrete);
			}
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public Component[] GetComponents(Type type)
		{
			List<Component> list = new List<Component>();
			foreach (Component c in m_Components)
				if (!c.m_Destroyed && type.IsInstanceOfType(c)) list.Add(c);
			return list.ToArray();
		}

		public T[] GetComponents<T>() { return Array.ConvertAll(GetComponents(typeof(T)), c => (T)(object)c); }

		public Component GetComponentInChildren(Type type, bool includeInactive)
		{
			foreach (Transform t in m_Transform.SelfAndDescendants())
			{
				if (!includeInactive && !t.gameObject.activeInHierarchy) continue;
				Component c = t.gameObject.FindComponent(type);
				if (c != null) return c;
			}
			// Unity returns null when nothing is found; here an IsPlaceholder object falls back to
			// GetComponent, which may add the component to this object.
			return IsPlaceholder ? GetComponent(type) : null;
		}

		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }

		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			List<Component> list = new List<Component>();
			foreach (Transform t in m_Transform.SelfAndDescendants())
				if (includeInactive || t.gameObject.activeInHierarchy) list.AddRange(t.gameObject.GetComponents(type));
			// 占位物体下一个也没有的引擎部件(如按钮的碰撞体)像 GetComponentInChildren 一样补在它身上, 游戏才关得掉它的点击
			Component added;
			if (list.Count == 0 && IsPlaceholder && type.Assembly == typeof(Object).Assembly && (added = GetComponent(type)) != null) list.Add(added);
			return list.ToArray();
		}

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return Array.ConvertAll(GetComponentsInChildren(typeof(T), includeInactive), c => (T)(object)c); }

		public Component GetComponentInParent(Type type)
		{
			for (Transform t = m_Transform; t != null; t = t.m_Parent)
			{
				Component c = t.gameObject.FindComponent(type);
				if (c != null) return c;
			}
			return null;
		}

		public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!Messages.Send(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			if (string.IsNullOrEmpty(name)) return null;
			bool rooted = name.StartsWith("/");
			string[] parts = name.Trim('/').Split('/');
			foreach (GameObject root in EngineLoop.Roots)
			{
				foreach (Transform t in root.transform.SelfAndDescendants())
				{
					if (!t.gameObject.activeInHierarchy || t.name != parts[parts.Length - 1]) continue;
					Transform p = t;
					int i = parts.Length - 1;
					while (i > 0 && p.m_Parent != null && p.m_Parent.name == parts[i - 1]) { p = p.m_Parent; i--; }
					if (i == 0 && (!rooted || p.m_Parent == null)) return t.gameObject;
				}
			}
			return null;
		}
	}
}
