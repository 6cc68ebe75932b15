using UnityEngine;
using UnityEngine.UI;

namespace Room
{
		public class RoomObjectButton : MonoBehaviour
		{
				[SerializeField]
				RoomObject m_roomObject;

				[SerializeField]
				ScrollItemWindow m_scrollItemWindow;

				public void Play ()
				{
						RoomAssistant.main.CurrentID = m_roomObject.id;
						// The old type is saved before CurrentType is replaced.
						RoomAssistant.main.PreviouseType = RoomAssistant.main.CurrentType;
						RoomAssistant.main.CurrentType = m_roomObject.type;

						// The item placed in the slot is the one that Cancel restores.
						RoomAssistant.main.PreviouseID = m_roomObject.id;

						m_scrollItemWindow.Play (RoomAssistant.main.CurrentType);
				}
		}
}
