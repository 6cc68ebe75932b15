// Stand-in for the Unity engine: UnityEngine.UI.Selectable.
namespace UnityEngine.UI
{
	public class Selectable : MonoBehaviour
	{
		bool m_Interactable = true;

		public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }

		public virtual bool IsInteractable() { return m_Interactable; }
	}
}
