/*
 * Whenever it is enabled, shows the sprite, money price and diamond price of the item selected in
 * RoomAssistant. Each update stops early if RoomItemContainer is absent or has no index for the
 * current ID.
 */
using UnityEngine;
using Room;

namespace Room
{
		public class MenuItem : MonoBehaviour
		{
				[SerializeField]
				ItemFrameMoney m_itemFrameMoney;

				[SerializeField]
				ItemFrameMoney m_itemFrameDiamond;

				UnityEngine.UI.Image m_image;

				void Awake ()
				{
			// UpdateImage relies on this object carrying an Image.
			m_image = GetComponent<UnityEngine.UI.Image> (); 
				}

				void Start ()
				{
				}

				void OnEnable ()
				{
						UpdateHouMutch ();
						UpdateImage ();
				}

				void UpdateImage ()
				{
						RoomItemContainer items = RoomItemContainer.main;
						if (!items) {
								return;
						}

						int id = RoomAssistant.main.CurrentID;
						if (!items.HasIndex (id)) {
								return;
						}
			m_image.sprite = items.Get (id).Status.sprite; 
				}

				void UpdateHouMutch ()
				{
						// Both price labels must be assigned, or neither is updated.
						if (!m_itemFrameMoney || !m_itemFrameDiamond) {
								return;
						}
						RoomItemContainer items = RoomItemContainer.main;
						if (!items) {
								return;
						}

						int id = RoomAssistant.main.CurrentID;
						if (!items.HasIndex (id)) {
								return;
						}

						m_itemFrameMoney.SetText (items.Get (id).Status.money);
						m_itemFrameDiamond.SetText (items.Get (id).Status.diamond);

				}

		}
}
