// Stand-in for Unity's engine: the legacy particle emitter, keeping the sizes the code sets (nothing is drawn).
namespace UnityEngine
{
	public class ParticleEmitter : Component
	{
		public float minSize { get; set; } = 0.1f;
		public float maxSize { get; set; } = 0.1f;
	}
}
