// Stand-in for Unity's engine: Texture and Texture2D, sizes only.
namespace UnityEngine
{
	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}
}
