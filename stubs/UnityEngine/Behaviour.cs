// Stand-in for the Unity engine: UnityEngine.Behaviour.
namespace UnityEngine
{
	public class Behaviour : Component
	{
		bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value) return;
				m_Enabled = value;
				if (m_GameObject != null) Engine.Refresh(this);
			}
		}
	}
}
