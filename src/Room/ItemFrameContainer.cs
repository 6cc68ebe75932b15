/*
 * Singleton registry of every ItemFrame spawned from the Resources prefab Prefabs/ItemFrame; Add
 * instantiates and registers one, and Clear destroys them all. GetAll hands out the live list that
 * BuyRoomItem refreshes.
 */
using UnityEngine;
using System.Collections.Generic;

using Room;

namespace Room
{
		// Container
		public class ItemFrameContainer : MonoBehaviour
		{
				// Instance
				public static ItemFrameContainer main = null;

				// List
				[SerializeField]
				List<ItemFrame> m_itemFrames = new List<ItemFrame> ();

				// ItemFrame.prefab
				[SerializeField]
				GameObject m_itemFrame;

				void Awake ()
				{
						// Loading here replaces any prefab assigned in the inspector.
						m_itemFrame = Resources.Load<GameObject> ("Prefabs/ItemFrame");
						main = this;
				}

				public GameObject Add ()
				{

						GameObject itemFrame = Instantiate (m_itemFrame.gameObject, Vector3.zero, Quaternion.identity);
						m_itemFrames.Add (itemFrame.GetComponent<ItemFrame> ());

						return itemFrame;
				}

				public List<ItemFrame> GetAll ()
				{
						return m_itemFrames;
				}

				public bool Has ()
				{
						return (m_itemFrames.Count > 0) ? true : false;

				}

				public void Clear ()
				{
						// Destroy is deferred to the end of the frame, while the list is emptied
						// at once.
						m_itemFrames.ForEach ((ItemFrame itemframe) => Destroy (itemframe.gameObject));
						m_itemFrames.Clear ();
				}
		}
}
