// Stand-in for Unity's engine: prefab assets (placeholders named by the prefab list) and Instantiate's copying.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Stands in for Unity's prefab assets: Load builds an empty placeholder GameObject for a
	/// resource path and adds the scripts that the prefab list names for it, or else one named
	/// after the path's last part; Clone copies a tree for Instantiate, resets unserialized fields,
	/// points copied MonoBehaviour references at the copies, registers the copy as a scene root and
	/// wakes its live behaviours.
	/// </summary>
	internal static class Prefabs
	{
		static readonly Dictionary<string, GameObject> s_Assets = new Dictionary<string, GameObject>(StringComparer.OrdinalIgnoreCase);
		static Dictionary<string, string[]> s_List;
		static string s_ListFile;

		internal static void Clear()
		{
			s_Assets.Clear();
			s_List = null;
		}

		static string Normalize(string path) { return path.Replace('\\', '/').Trim().Trim('/'); }

		static Dictionary<string, string[]> List()
		{
			if (s_List != null && s_ListFile == EngineLoop.PrefabListFile) return s_List;
			s_ListFile = EngineLoop.PrefabListFile;
			s_List = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase);
			if (s_ListFile == null || !File.Exists(s_ListFile)) return s_List;
			foreach (string raw in File.ReadAllLines(s_ListFile))
			{
				string line = raw.Trim();
				int arrow = line.IndexOf("->", StringComparison.Ordinal);
				if (line.Length == 0 || line.StartsWith("#") || arrow < 0) continue;
				string[] scripts = line.Substring(arrow + 2).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
				for (int i = 0; i < scripts.Length; i++) scripts[i] = scripts[i].Trim();
				s_List[Normalize(line.Substring(0, arrow))] = scripts;
			}
			return s_List;
		}

		internal static GameObject Load(string path)
		{
			string key = Normalize(path);
			GameObject asset;
			if (s_Assets.TryGetValue(key, out asset) && asset) return asset;
			string last = key.Substring(key.LastIndexOf('/') + 1);
			asset = new GameObject(last, true);
			asset.m_PlaceholderDepth = 0;
			string[] scripts;
			if (!List().TryGetValue(key, out scripts)) scripts = new[] { last };
			foreach (string entry in scripts)
			{
				// Script[field=N; ...]：脚本的对象数组字段在预制里有 N 个元素
				string name = entry, sizes = null;
				int bracket = entry.IndexOf('[');
				if (bracket > 0 && entry.EndsWith("]"))
				{
					name = entry.Substring(0, bracket).Trim();
					sizes = entry.Substring(bracket + 1, entry.Length - bracket - 2);
				}
				// Child/Script: 脚本挂在预制的子物体 Child 上
				GameObject owner = asset;
				int slash = name.LastIndexOf('/');
				if (slash > 0)
				{
					Transform child = asset.transform.Find(name.Substring(0, slash));
					owner = child ? child.gameObject : Placeholders.BlankChild(asset, name.Substring(0, slash), 1);
					name = name.Substring(slash + 1);
				}
				Type t = Placeholders.FindScript(name);
				if (t != null)
				{
					// 字段的空白子物体上已有这个脚本时就是它 (Wnd, field/Script[...])
					Component c = owner.m_Components.Find(x => x.GetType() == t) ?? owner.AddComponent(t);
					if (sizes != null && c is MonoBehaviour) Placeholders.Configure((MonoBehaviour)c, sizes, owner.m_PlaceholderDepth);
				}
				else if (scripts.Length > 1 || name != last) Debug.LogWarning("Prefab list: no script named " + name + " for " + path);
			}
			s_Assets[key] = asset;
			return asset;
		}

		internal static GameObject Clone(GameObject original)
		{
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<MonoBehaviour> added = new List<MonoBehaviour>();
			GameObject copy = CloneTree(original, map, added);
			copy.name = original.name + "(Clone)";
			foreach (object o in map.Values)
				if (o is MonoBehaviour) Remap(o, map);
			EngineLoop.s_Roots.Add(copy);
			EngineLoop.s_Behaviours.AddRange(added);
			foreach (Transform t in copy.transform.SelfAndDescendants())
			{
				foreach (Component c in t.gameObject.m_Components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && !mb.m_Awoken && !mb.m_Destroyed && t.gameObject.IsLive) EngineLoop.Wake(mb);
				}
			}
			return copy;
		}

		static GameObject CloneTree(GameObject src, Dictionary<object, object> map, List<MonoBehaviour> added)
		{
			GameObject dst = new GameObject(src.name, true);
			dst.m_IsAsset = false;
			dst.tag = src.tag;
			dst.layer = src.layer;
			dst.m_ActiveSelf = src.m_ActiveSelf;
			dst.m_PlaceholderDepth = src.m_PlaceholderDepth;
			dst.m_ScriptField = src.m_ScriptField;
			dst.transform.localPosition = src.transform.localPosition;
			dst.transform.localRotation = src.transform.localRotation;
			dst.transform.localScale = src.transform.localScale;
			map[src] = dst;
			map[src.transform] = dst.transform;
			foreach (Component c in src.m_Components)
			{
				if (c is Transform || c.m_Destroyed) continue;
				Component cc = (Component)c.CloneShallow();
				ResetUnserialized(cc);
				cc.m_GameObject = dst;
				MonoBehaviour mb = cc as MonoBehaviour;
				if (mb != null)
				{
					mb.m_Awoken = false;
					mb.m_Started = false;
					added.Add(mb);
				}
				dst.m_Components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in src.transform.m_Children)
			{
				if (child.m_Destroyed) continue;
				GameObject cd = CloneTree(child.gameObject, map, added);
				cd.transform.m_Parent = dst.transform;
				dst.transform.m_Children.Add(cd.transform);
			}
			return dst;
		}

		// As Unity copies only serialized fields: the copy's other fields (private, [NonSerialized], dictionaries) keep a new object's initial values; its lists and arrays are its own.
		static void ResetUnserialized(Component copy)
		{
			Type type = copy.GetType();
			if (type.Assembly == typeof(Object).Assembly) return;
			object fresh = Activator.CreateInstance(type, true);
			for (Type t = type; t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					bool serialized = (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsNotSerialized;
					// 序列化的数组、List<T> 复制品各有一份; 别的集合(字典)Unity 不序列化, 复制品的是新对象的
					object value = f.GetValue(copy);
					bool list = value is Array || value is IList && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>);
					if (!serialized || value is ICollection && !list) f.SetValue(copy, f.GetValue(fresh));
					else if (list) f.SetValue(copy, value is Array ? ((Array)value).Clone() : Activator.CreateInstance(value.GetType(), value));
				}
			}
		}

		static void Remap(object target, Dictionary<object, object> map)
		{
			for (Type t = target.GetType(); t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object value = f.GetValue(target);
					if (value == null) continue;
					object mapped;
					if (value is Object)
					{
						if (map.TryGetValue(value, out mapped)) f.SetValue(target, mapped);
					}
					else if (value is Array && typeof(Object).IsAssignableFrom(value.GetType().GetElementType()))
					{
						Array a = (Array)((Array)value).Clone();
						for (int i = 0; i < a.Length; i++)
							if (a.GetValue(i) != null && map.TryGetValue(a.GetValue(i), out mapped)) a.SetValue(mapped, i);
						f.SetValue(target, a);
					}
					else if (value is IList && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>)
						&& typeof(Object).IsAssignableFrom(value.GetType().GetGenericArguments()[0]))
					{
						IList list = (IList)Activator.CreateInstance(value.GetType());
						foreach (object item in (IList)value) list.Add(item != null && map.TryGetValue(item, out mapped) ? mapped : item);
						f.SetValue(target, list);
					}
				}
			}
		}
	}
}
