// Stand-in for Unity's engine: AndroidJavaObject and AndroidJavaClass, inert off the phone.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args) { ClassName = className; }

		internal string ClassName { get; private set; }

		static T Blank<T>(string name)
		{
			if (typeof(AndroidJavaObject).IsAssignableFrom(typeof(T))) return (T)(object)new AndroidJavaObject(name);
			return default(T);
		}

		/// <summary>手机一侧的替身（游戏程序集的 stubs/Sdk 挂上）：(类名, 方法名, 参数) -> 返回值；没挂时什么也不做</summary>
		public static Func<string, string, object[], object> Bridge;

		T Answer<T>(string methodName, object[] args)
		{
			object r = Bridge != null ? Bridge(ClassName, methodName, args) : null;
			return r is T ? (T)r : Blank<T>(methodName);
		}

		public void Call(string methodName, params object[] args) { if (Bridge != null) Bridge(ClassName, methodName, args); }
		public T Call<T>(string methodName, params object[] args) { return Answer<T>(methodName, args); }
		/// <summary>
		/// Reads no Java field, unlike Unity's: gives a default or a blank AndroidJavaObject.
		/// </summary>
		public T GetStatic<T>(string fieldName) { return Blank<T>(fieldName); }
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
