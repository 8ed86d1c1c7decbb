// Stand-in for Unity's engine: Texture.
namespace UnityEngine
{
	public class Texture : Object
	{
	}
}
