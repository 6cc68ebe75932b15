/*
 * Confirms placement: advances the first room tutorial if it is running, saves the current
 * selection onto matching room objects, then plays the window.
 */
using UnityEngine;
using Room;

namespace Room
{
		public class PutObject : MonoBehaviour
		{

				[SerializeField]
				RoomObjectManager m_roomObjectManager;

				[SerializeField]
				RoomWindow m_roomWindow;

				public void OnClick ()
				{
						// Tutorial
						if (RoomTutoriAssistant.main.GetIsFirstRoomTutorial ()) {
								RoomTutorial.main.Next ();
						}

						m_roomObjectManager.SetObjectAndSave ();
						m_roomWindow.Play ();
				}
		}
}
