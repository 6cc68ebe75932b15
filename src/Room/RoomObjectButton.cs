/*
 * Clicking a room object makes it the current selection and opens the item scroll window for its
 * type. PreviouseID is overwritten only when the new type differs from the previous one.
 */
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
						RoomAssistant.main.PreviouseType = RoomAssistant.main.CurrentType;
						RoomAssistant.main.CurrentType = m_roomObject.type;

						if (RoomAssistant.main.CurrentType != RoomAssistant.main.PreviouseType) {
								RoomAssistant.main.PreviouseID = m_roomObject.id;
						}

						m_scrollItemWindow.Play (RoomAssistant.main.CurrentType);
				}
		}
}
