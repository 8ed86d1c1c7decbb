// Stand-in for Unity's engine: finds and calls the game's script methods by name.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Messages
	{
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<(Type, string), MethodInfo[]> s_Cache = new Dictionary<(Type, string), MethodInfo[]>();

		static MethodInfo[] Lookup(Type type, string name)
		{
			MethodInfo[] found;
			if (s_Cache.TryGetValue((type, name), out found)) return found;
			MethodInfo none = null, one = null;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(Flags))
				{
					if (m.Name != name || m.IsGenericMethodDefinition) continue;
					int n = m.GetParameters().Length;
					if (n == 0 && none == null) none = m;
					if (n == 1 && one == null) one = m;
				}
			}
			found = new[] { none, one };
			s_Cache[(type, name)] = found;
			return found;
		}

		internal static bool Has(MonoBehaviour mb, string name)
		{
			MethodInfo[] m = Lookup(mb.GetType(), name);
			return m[0] != null || m[1] != null;
		}

		internal static object Invoke(MonoBehaviour mb, string name, object value)
		{
			MethodInfo[] m = Lookup(mb.GetType(), name);
			MethodInfo one = m[1];
			if (one != null && (value == null ? m[0] == null : one.GetParameters()[0].ParameterType.IsInstanceOfType(value)))
				return Call(mb, one, new[] { value });
			if (m[0] != null) return Call(mb, m[0], null);
			return one != null ? Call(mb, one, new[] { value }) : null;
		}

		static object Call(MonoBehaviour mb, MethodInfo m, object[] args)
		{
			try
			{
				if (args != null && args[0] == null && m.GetParameters()[0].ParameterType.IsValueType)
					args[0] = Activator.CreateInstance(m.GetParameters()[0].ParameterType);
				return m.Invoke(mb, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e, mb);
			}
			catch (ArgumentException e)
			{
				Debug.LogException(e, mb);
			}
			return null;
		}

		internal static bool Send(GameObject go, string name, object value)
		{
			bool received = false;
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.m_Destroyed || !Has(mb, name)) continue;
				received = true;
				Invoke(mb, name, value);
			}
			return received;
		}
	}
}
