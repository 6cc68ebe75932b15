/*
 * Fills a horizontal scroll strip with one frame per room item of the chosen type, then toggles
 * the window animation. Play sets the type and rebuilds the frames; CreateItemFrame and SetItem
 * run the same query, so frame i receives item i. During the first room tutorial the currently
 * selected item is left out. Cancel copies the previous ID back through RoomAssistant and
 * RoomObjectManager before toggling the window.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace Room
{
	public class ScrollItemWindow : MonoBehaviour
	{
		[ SerializeField ]
		string m_objectType = "all";
		[ SerializeField ]
		RectTransform m_frameParent;

		RoomItemContainer m_itemContainer;
		ItemFrameContainer m_itemFrameContainer;
		RoomWindow m_roomWindow;
		Scrollbar m_scrollbar;

		void Awake()
		{
			m_roomWindow = GetComponent< RoomWindow >();
			m_scrollbar = transform.GetComponentInChildren< Scrollbar >();
		}

		void Start()
		{
			// Both references are set here, so Play must not run before this object has started.
			m_itemContainer = RoomItemContainer.main;
			m_itemFrameContainer = ItemFrameContainer.main;
		}

		void Init()
		{
			CreateItemFrame();
			SetItem();
		}

		/// <summary>
		/// アイテムのフレームを生成する
		/// </summary>
		void CreateItemFrame()
		{
			if( m_itemFrameContainer.Has() )
			{
				// Old frames are cleared first so the rebuild does not add to the previous set.
				m_itemFrameContainer.Clear();
			}

			List< RoomItem > roomItems;

			if( RoomTutoriAssistant.main.GetIsFirstRoomTutorial() )
			{
				roomItems = m_itemContainer.GetNoCurrent( m_objectType );
			}
			else
			{
				roomItems = m_itemContainer.Get( m_objectType );
			}

			GameObject itemframe = null;
			roomItems.ForEach( item =>
				{
					itemframe = m_itemFrameContainer.Add();
					itemframe.transform.SetParent( m_frameParent );
					itemframe.transform.localPosition = Vector3.zero;
					itemframe.transform.localScale = Vector3.one;
				}		
			);
			
			Vector3 frameSize = m_frameParent.sizeDelta;
			// Each frame is given 120 units of width: 5 items make the content 600 wide.
			frameSize.x = roomItems.Count * 120;
			m_frameParent.sizeDelta = frameSize;
		}

		/// <summary>
		/// アイテムフレームにアイテムをセットする
		/// </summary>
		void SetItem()
		{
			List< RoomItem  > roomItems;

			if( RoomTutoriAssistant.main.GetIsFirstRoomTutorial() )
			{
				roomItems = m_itemContainer.GetNoCurrent( m_objectType );
			}
			else
			{
				roomItems = m_itemContainer.Get( m_objectType );
			}

			// Relies on GetAll listing exactly the frames just added, in order, so frame i matches
			// roomItems[i].
			List< ItemFrame > itemframes =  m_itemFrameContainer.GetAll();

			for( int i = 0; i < roomItems.Count; i++ )
			{
				itemframes[ i ].SetObject( roomItems[ i ].Status ); 
			}
		}

		public void Play( string _type )
		{
			m_objectType = _type;
			Init();
			m_roomWindow.Play();
		}

		public void Cancel()
		{
			// Copies PreviouseID back into CurrentID, then has RoomObjectManager reapply it before
			// the window animation advances.
			RoomAssistant.main.CurrentID = RoomAssistant.main.PreviouseID;
			RoomObjectManager.Instance.SetObject();
			m_roomWindow.Play();
		}
	}
}
