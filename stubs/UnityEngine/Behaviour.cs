// Stand-in for Unity's engine: Behaviour.
namespace UnityEngine
{
	public class Behaviour : Component
	{
		internal bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value) return;
				m_Enabled = value;
				MonoBehaviour mb = this as MonoBehaviour;
				if (mb != null && mb.m_Awoken && !m_Destroyed && gameObject.IsLive)
					EngineLoop.Call(mb, value ? "OnEnable" : "OnDisable");
			}
		}
	}
}
