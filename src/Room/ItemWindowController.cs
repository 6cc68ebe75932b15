/*
 * Pages a fixed set of shop frames through the room items of one type. Start spawns one frame
 * under each create point, registers it both here and in ItemFrameContainer, then fills page 0.
 * Next and Back move the page. SetItem fills the frames starting at the page's first item and
 * blanks any frames left over.
 */
using UnityEngine;
using System.Collections.Generic;
using Room;
using System.Linq;

namespace Room
{
		public class ItemWindowController : MonoBehaviour
		{
				// List
				[SerializeField]
				List<ItemFrame> m_itemFrames = new List<ItemFrame> ();

				// ItemFrame Points
				[SerializeField]
				List<GameObject> m_itemFrameCreatePoints;

				[SerializeField]
				string m_objectType = "all";

				RoomItemContainer m_itemContainer;

				int m_currentIndex;

				void CreateItemFrame ()
				{

						m_itemFrameCreatePoints.ForEach ((GameObject o) => {
								GameObject itemFrame = ItemFrameContainer.main.Add ();
								itemFrame.transform.SetParent (o.transform);
								itemFrame.transform.localPosition = Vector3.zero;
								itemFrame.transform.localScale = Vector3.one;
								m_itemFrames.Add (itemFrame.GetComponent<ItemFrame> ());
						});
				}

				void Start ()
				{
						CreateItemFrame ();
						m_itemContainer = RoomItemContainer.main;
						m_currentIndex = 0;

						SetItem (m_currentIndex);
				}

				void Update ()
				{

				}

				public void Next ()
				{
						m_currentIndex++;
						float itemCount = m_itemContainer.Get (m_objectType).Count;
						float frameCount = m_itemFrames.Count;

						// Example: 7 items over 3 frames gives remainder 1 and lastPage 2; 6 items
						// gives remainder 0, so lastPage drops from 2 to 1.
						int remainder = (int)(itemCount % frameCount); 
						int lastPage = (int)(itemCount / frameCount); 
						if (remainder <= 0) {
								lastPage--;
						} 
						// With no items the last index is -1, so the first page is kept.
						m_currentIndex = Mathf.Max (Mathf.Min (m_currentIndex, lastPage), 0); 
						Debug.Log (lastPage); 
						// SetItem takes the first item index, so page 2 with 3 frames starts at
						// item 6.
						SetItem (m_currentIndex * m_itemFrames.Count);
				}

				public void Back ()
				{
						m_currentIndex--;
						m_currentIndex = Mathf.Max (m_currentIndex, 0);
						SetItem (m_currentIndex * m_itemFrames.Count);
				}

				void SetItem (int _count)
				{
						List<RoomItem> items = m_itemContainer.Get (m_objectType);
						int index = _count;
						RoomItem item = null;
						m_itemFrames.ForEach ((ItemFrame itemFrame) => {
								if (items.Count <= index) {
										// An ID of -1 tells the frame to blank itself.
										RoomItemStatus none = new RoomItemStatus (-1, "none", "none", "none", null, 1, 0, 0, 1, 0, 0, PowerType.MOVE, PowerLevel.LEVEL_1);
										itemFrame.SetObject (none);
										return;
								}
								item = items [index];
								itemFrame.SetObject (item.Status);
								// The index advances only on filled frames, so once it passes the
								// end, every later frame is blanked.
								index++;
						});
				}
		}
}
