// Stand-in for Unity's engine: Material and Shader, holding what is set.
namespace UnityEngine
{
	public class Material : Object
	{
		public Material() { }

		public Shader shader { get; set; }
		public Color color { get; set; } = Color.white;
		public Texture mainTexture { get; set; }
	}

	public class Shader : Object
	{
		public static Shader Find(string name) { return new Shader { name = name }; }
	}
}
