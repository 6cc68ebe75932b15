/*
 * Each time the object is enabled, shows the description of the item at RoomAssistant's CurrentID
 * in a child Text. It does nothing when the Text is missing, the container has not awoken or the
 * ID is past the item list, and it does not refresh while the object stays enabled.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Room
{
	public class RoomItemDescription : MonoBehaviour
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

			m_text.text = roomItemContainer.Get( currentId ).Status.description;
		}
	}
}
