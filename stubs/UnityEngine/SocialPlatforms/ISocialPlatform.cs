// Stand-in for Unity's engine: the UnityEngine.SocialPlatforms namespace, which a script imports.
namespace UnityEngine.SocialPlatforms
{
	public interface ISocialPlatform
	{
	}
}
