// Stand-in for the Unity engine: UnityEngine.UI.MaskableGraphic.
namespace UnityEngine.UI
{
	public abstract class MaskableGraphic : Graphic
	{
		bool m_Maskable = true;

		public bool maskable { get { return m_Maskable; } set { m_Maskable = value; } }
	}
}
