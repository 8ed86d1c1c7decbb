// Stand-in for Unity's engine: AudioClip and AudioSource, silent.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; set; }
	}

	public class AudioSource : Behaviour
	{
		bool m_Playing;
		float m_StartTime;

		public AudioClip clip { get; set; }
		public bool loop { get; set; }

		public bool isPlaying { get { return m_Playing && clip != null && (loop || Time.time - m_StartTime < clip.length); } }

		/// <summary>
		/// Silent here; Unity's AudioSource plays the clip.
		/// </summary>
		public void Play() { m_Playing = true; m_StartTime = Time.time; }
		public void Stop() { m_Playing = false; }
	}
}
