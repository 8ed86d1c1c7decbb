// Stand-in for Unity's engine: Screen, a fixed-size screen the host may set.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get; set; } = 960;
		public static int height { get; set; } = 640;
	}
}
