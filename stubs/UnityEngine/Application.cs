// Stand-in for Unity's engine: Application, with its paths under EngineLoop.DataFolder.
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		public static event LogCallback logMessageReceived;

		internal static void Report(string condition, string stackTrace, LogType type)
		{
			LogCallback handler = logMessageReceived;
			if (handler != null) handler(condition, stackTrace, type);
		}

		static string Folder(string sub)
		{
			string path = sub.Length == 0 ? EngineLoop.DataFolder : Path.Combine(EngineLoop.DataFolder, sub);
			Directory.CreateDirectory(path);
			return path.Replace('\\', '/');
		}

		public static string persistentDataPath { get { return Folder(""); } }
		public static string temporaryCachePath { get { return Folder("Cache"); } }

		/// <summary>
		/// Settable here; Unity's internetReachability is read-only.
		/// </summary>
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

		public static string loadedLevelName { get; internal set; } = "";

		public static void LoadLevel(string name) { EngineLoop.LoadLevel(name); }

		public static void Quit()
		{
			Debug.Log("Application.Quit");
			EngineLoop.QuitRequested = true;
		}

		/// <summary>
		/// Only logs the URL; Unity opens it.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("Application.OpenURL " + url); }
	}
}
