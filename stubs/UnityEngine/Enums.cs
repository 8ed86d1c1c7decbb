// Stand-in for Unity's engine: its enumerations.
namespace UnityEngine
{
	public enum NetworkReachability
	{
		NotReachable,
		ReachableViaLocalAreaNetwork,
	}

	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver,
	}

	/// <summary>
	/// Lacks Unity's Assert, so Warning, Log and Exception are one lower than Unity's.
	/// </summary>
	public enum LogType
	{
		Error,
		Warning,
		Log,
		Exception,
	}

	public enum FullScreenMovieControlMode
	{
		CancelOnInput,
	}

	public enum FullScreenMovieScalingMode
	{
		AspectFit,
	}
}
