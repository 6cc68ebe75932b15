// Stand-in for the Unity engine: UnityEngine.EventSystems.EventSystem.
namespace UnityEngine.EventSystems
{
	public class EventSystem : MonoBehaviour
	{
		static EventSystem s_Current;

		public static EventSystem current { get { return s_Current ? s_Current : null; } set { s_Current = value; } }

		public GameObject currentSelectedGameObject { get; private set; }

		public void SetSelectedGameObject(GameObject selected) { currentSelectedGameObject = selected; }

		void OnEnable() { if (!s_Current) s_Current = this; }
		void OnDisable() { if (s_Current == this) s_Current = null; }
	}
}
