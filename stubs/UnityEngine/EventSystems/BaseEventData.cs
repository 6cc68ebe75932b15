// Stand-in for the Unity engine: UnityEngine.EventSystems.BaseEventData.
namespace UnityEngine.EventSystems
{
	public class BaseEventData
	{
		readonly EventSystem m_EventSystem;

		public BaseEventData(EventSystem eventSystem) { m_EventSystem = eventSystem; }

		public bool used { get; private set; }
		public GameObject selectedObject { get; set; }

		public void Use() { used = true; }
		public void Reset() { used = false; }
	}
}
