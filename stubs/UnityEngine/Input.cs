// Stand-in for Unity's engine: Input, with no touch or mouse down (the host clicks through the UI stand-in).
namespace UnityEngine
{
	public static class Input
	{
		public static int touchCount { get { return 0; } }
		public static Vector3 mousePosition { get; set; }
		public static bool anyKey { get { return false; } }
		public static bool GetMouseButton(int button) { return false; }
		public static bool GetMouseButtonDown(int button) { return false; }
		public static bool GetMouseButtonUp(int button) { return false; }
	}
}
