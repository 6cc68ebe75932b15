// Stand-in for the Unity engine: UnityEngine.EventSystems.IDragHandler.
namespace UnityEngine.EventSystems
{
	public interface IDragHandler : IEventSystemHandler
	{
		void OnDrag(PointerEventData eventData);
	}
}
