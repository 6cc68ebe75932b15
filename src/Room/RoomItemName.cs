/*
 * Writes the name of the item at RoomAssistant's CurrentID into a child Text on each enable. It
 * quietly skips when there is no Text, no container yet or the ID is past the item list, and it
 * only updates again on the next enable.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Room
{
	public class RoomItemName : MonoBehaviour
	{
		Text m_text;

		void Awake()
		{
			m_text = transform.GetComponentInChildren< Text >();
		}

		void OnEnable()
		{
			if( !m_text )
			{
				return ;
			}

			RoomItemContainer roomItemContainer = RoomItemContainer.main;

			if( !roomItemContainer )
			{
				return ;
			}

			int currentId = RoomAssistant.main.CurrentID;

			if( !roomItemContainer.HasIndex( currentId ) )
			{
				return ;
			}

			m_text.text = roomItemContainer.Get( currentId ).Status.name;
		}
	}
}
