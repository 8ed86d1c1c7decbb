// Stand-in for Unity's engine: Resources, reading the project's resource folders; a missing prefab gives a placeholder.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	/// <summary>
	/// Finds text assets in the resource folders by trying fixed extensions; a GameObject load
	/// gives a placeholder prefab, and a creatable type a blank instance, even with no file behind
	/// it, where Unity returns null.
	/// </summary>
	public static class Resources
	{
		static readonly string[] s_TextExtensions = { ".txt", ".bytes", ".xml", ".json", ".csv" };

		static string FindFile(string path)
		{
			foreach (string folder in EngineLoop.ResourceFolders)
			{
				string basePath = Path.Combine(folder, path);
				foreach (string ext in s_TextExtensions)
					if (File.Exists(basePath + ext)) return basePath + ext;
			}
			return null;
		}

		static TextAsset Text(string file)
		{
			return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileNameWithoutExtension(file) };
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			string file = FindFile(path);
			if (file != null && systemTypeInstance.IsAssignableFrom(typeof(TextAsset))) return Text(file);
			if (systemTypeInstance == typeof(TextAsset)) return null;
			if (systemTypeInstance.IsAssignableFrom(typeof(GameObject))) return Prefabs.Load(path);
			if (typeof(Component).IsAssignableFrom(systemTypeInstance)) return Prefabs.Load(path).GetComponent(systemTypeInstance);
			if (systemTypeInstance.IsAbstract || systemTypeInstance.GetConstructor(Type.EmptyTypes) == null) return null;
			Object blank = (Object)Activator.CreateInstance(systemTypeInstance);
			blank.name = path.Substring(path.LastIndexOf('/') + 1);
			return blank;
		}

		public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }

		public static Object[] LoadAll(string path, Type systemTypeInstance)
		{
			List<Object> found = new List<Object>();
			if (!systemTypeInstance.IsAssignableFrom(typeof(TextAsset))) return found.ToArray();
			foreach (string folder in EngineLoop.ResourceFolders)
			{
				string dir = Path.Combine(folder, path);
				if (!Directory.Exists(dir)) continue;
				string[] files = Directory.GetFiles(dir, "*", SearchOption.AllDirectories);
				Array.Sort(files, StringComparer.Ordinal);
				foreach (string file in files)
					if (!file.EndsWith(".meta", StringComparison.OrdinalIgnoreCase)) found.Add(Text(file));
			}
			return found.ToArray();
		}

		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
	}
}
