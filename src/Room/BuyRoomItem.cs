/*
 * Buys the room item whose ID is RoomAssistant's current ID, paying from a local money or diamond
 * counter set in the inspector. Each purchase refetches the item and shows the error window when
 * the counter is short. Otherwise it deducts the price, unlocks and saves the item, refreshes
 * every frame registered in ItemFrameContainer, and plays the shop menu.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Room;

namespace Room
{
		public class BuyRoomItem : MonoBehaviour
		{
				[SerializeField]
				int m_money;

				[SerializeField]
				int m_diamond;

				[SerializeField]
				List<ItemFrame> m_itemFrames;

				[SerializeField]
				RoomWindow m_shopMenu;

				[SerializeField]
				RoomWindow m_buyErrorWindow;

				RoomItem m_item = null;

				public void OnClickBuyMoney ()
				{
						Init ();

						// Item status
						RoomItemStatus status = m_item.Status;

						if (m_money < status.money) {
								ShowBuyError ();
								return;
						}

						// To next
						if (RoomTutoriAssistant.main.GetIsFirstRoomTutorial ()) {
								RoomTutorial.main.Next ();
						}

						m_money -= status.money;
						m_item.UnlockItem ();
						ItemFrameInit ();

						m_shopMenu.Play ();
				}

				public void OnClickBuyDiamond ()
				{
						Init ();

						// Item status
						RoomItemStatus status = m_item.Status;

						if (m_diamond < status.diamond) {
								ShowBuyError ();
								return;
						}
						m_diamond -= status.diamond;
						m_item.UnlockItem ();
						ItemFrameInit ();

						m_shopMenu.Play ();
				}

				public void ShowBuyError ()
				{
						m_buyErrorWindow.Play ();
				}

				// Init
				void Init ()
				{
						m_item = RoomItemContainer.main.Get (RoomAssistant.main.CurrentID);
				}

				void ItemFrameInit ()
				{
						// m_itemFrames only gates the refresh; the frames refreshed come from
						// ItemFrameContainer.
						if (m_itemFrames.Count <= 0) {
								return;
						}
						ItemFrameContainer.main.GetAll ().ForEach ((ItemFrame i) => {
								i.Initialize ();
						});
				}
		}
}
