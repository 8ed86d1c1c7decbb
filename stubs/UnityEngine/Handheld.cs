// Stand-in for Unity's engine: Handheld, which does nothing off the phone.
namespace UnityEngine
{
	public static class Handheld
	{
		/// <summary>
		/// Plays nothing and always returns false; Unity's plays the movie on a device.
		/// </summary>
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode) { return false; }
	}
}
