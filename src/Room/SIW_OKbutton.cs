/*
 * OK button of the item scroll window. Each frame it resyncs m_item with RoomAssistant's current
 * ID and picks its label from m_texts by the unlock flag. On click it buys the item if needed,
 * then saves it into the room and plays the parent window.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Room
{
		public class SIW_OKbutton : MonoBehaviour
		{

				[SerializeField]
				RoomWindow m_parentWindow;

				[SerializeField]
				RoomWindow m_shopMenu;

				[SerializeField]
				RoomWindow m_buyErrorWindow;

				RoomItem m_item;

				[SerializeField]
				Text m_mainText;

				[SerializeField]
				string[] m_texts;

				bool m_isOne;

				public void Awake ()
				{
						SetItem ();
						m_isOne = false;
				}

				public void Update ()
				{
						if (m_item.Status.ID != RoomAssistant.main.CurrentID) {
								SetItem ();
						}

						// isUnlock is 0 or 1 and picks the text, so m_texts needs at least two
						// entries.
						m_mainText.text = m_texts [m_item.Status.isUnlock];
				}

				void SetItem ()
				{
						m_item = RoomItemContainer.main.Get (RoomAssistant.main.CurrentID);
				}

				// Onclick
				public void Play ()
				{
						// tutorial
						if (RoomTutoriAssistant.main.GetIsFirstRoomTutorial ()) {
								RoomTutorial.main.Next ();
						}

						if (BuyItem ()) {
								return;
						}

						RoomObjectManager.Instance.SetObjectAndSave ();
						m_parentWindow.Play ();
				}

				// return isBuyed?
				bool BuyItem ()
				{
						// Item status
						RoomItemStatus status = m_item.Status;

						// If Can't buy item
						int money = ProfileAssistant.main.local_profile ["seed"];
						// Example: a price of 300 with 200 seed shows NotPoko and returns true,
						// stopping Play before any save; after a successful purchase it returns
						// false so Play goes on to save.
						if (status.isUnlock == 0 && money < status.money) {
								UIAssistant.main.ShowPage ("NotPoko");
								return true;
						}

						if (status.isUnlock == 1) {
								return false;
						}

			ProfileAssistant.main.local_profile ["seed"] -= status.money;
			ProfileAssistant.main.SaveUserInventory ();

						m_item.UnlockItem ();

						return false;
				}
		}
}
