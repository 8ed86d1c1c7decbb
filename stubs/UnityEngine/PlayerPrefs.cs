// Stand-in for Unity's engine: PlayerPrefs, kept in a file under the data folder.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	/// <summary>
	/// Stores keys as type-tagged text in a JSON file and rewrites it on every set, whereas Unity
	/// writes to disk only on Save or quit.
	/// </summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string[]> s_Values;
		static string s_File;

		static string FilePath { get { return Path.Combine(EngineLoop.DataFolder, "PlayerPrefs.json"); } }

		static Dictionary<string, string[]> Values
		{
			get
			{
				if (s_Values != null && s_File == FilePath) return s_Values;
				s_File = FilePath;
				s_Values = File.Exists(s_File)
					? JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(s_File))
					: new Dictionary<string, string[]>();
				return s_Values;
			}
		}

		internal static void Forget() { s_Values = null; }

		static string Get(string key, string type)
		{
			string[] v;
			return Values.TryGetValue(key, out v) && v[0] == type ? v[1] : null;
		}

		static void Set(string key, string type, string value)
		{
			Values[key] = new[] { type, value };
			Save();
		}

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { string v = Get(key, "int"); return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture); }
		public static void SetInt(string key, int value) { Set(key, "int", value.ToString(CultureInfo.InvariantCulture)); }
		public static string GetString(string key, string defaultValue) { return Get(key, "string") ?? defaultValue; }
		public static void SetString(string key, string value) { Set(key, "string", value ?? ""); }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }

		public static void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
		}
	}
}
