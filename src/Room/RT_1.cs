/*
 * During the first room tutorial only the button named CupButton is enabled on Start, otherwise
 * all are; a click plays the button and advances RoomTutorial.
 */
using UnityEngine;

namespace Room
{
	public class RT_1 : MonoBehaviour
	{
		[ SerializeField ]
		RoomObjectButton m_button;

		public void Start()
		{
			if( RoomTutoriAssistant.main.GetIsFirstRoomTutorial() )
			{
				RoomObjectButtonManager.main.SelectEnable( "CupButton" );
			}
			else
			{
				RoomObjectButtonManager.main.AllEnable();
			}
		}

		public void OnClick()
		{
			m_button.Play();
			RoomTutorial.main.Next();
		}
	}
}
