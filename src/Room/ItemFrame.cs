/*
 * One slot of the room shop grid, showing an item's sprite and placement rect, its new and check
 * markers, and either its price or the level that unlocks it. ItemWindowController feeds it
 * statuses through SetObject. An ID of -1 blanks the slot; any other ID binds the matching
 * RoomItem and runs Initialize, which reloads the saved status before drawing. Clicking marks the
 * item checked, makes it RoomAssistant's current selection and applies it to room objects.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Room
{
		public class ItemFrame : MonoBehaviour
		{
				//Parent Window
				[SerializeField]
				RoomWindow m_ShopMenu;

				// ItemFrameMoney instance
				ItemFrameMoney m_money;

				// ItemFrameMoney instance
				ItemFrameMoney m_level;

				// RoomNewIcon instance
				RoomNewIcon m_newIcon;

				// RoomItem instance
				RoomItem m_item;

				// Item image
				Image m_image;

				// Check icon
				Image m_checkIcon;

				Color[] m_unlockColor = new Color[2] {
						Color.black,
						Color.white
				};

				void Awake ()
				{
						m_image = transform.Find ("ItemImage").GetComponent<Image> ();
						// Looks up the scene object named BuyErrorWindow, so that object must
						// exist when this frame wakes.
						m_ShopMenu = GameObject.Find ("BuyErrorWindow").GetComponent<RoomWindow> ();
						m_money = transform.Find ("Money").GetComponent<ItemFrameMoney> ();
						m_level = transform.Find ("Level").GetComponent<ItemFrameMoney> ();
						m_newIcon = transform.Find ("NewIcon").GetComponent<RoomNewIcon> ();
						m_checkIcon = transform.Find ("CheckIcon").GetComponent<Image> ();
				}

				void Update ()
				{
						// Pressing E redraws the frame and forces the price label visible.
						if (Input.GetKeyDown (KeyCode.E)) {
								Initialize ();
								m_money.Show ();
						}
				}

				public void SetObject (RoomItemStatus _status)
				{
						if (_status.ID >= 0) {
								GetComponent<Image> ().enabled = true;
								GetComponent<Button> ().enabled = true;
								m_image.enabled = true;
								m_money.Hide ();
								m_newIcon.Hide ();

								// Set
								m_item = RoomItemContainer.main.Get (_status.ID);

								// Init
								Initialize ();
						} else {
								GetComponent<Image> ().enabled = false;
								GetComponent<Button> ().enabled = false;
								m_image.enabled = false;
								m_checkIcon.enabled = false;
								m_money.Hide ();
								m_newIcon.Hide ();
						}
				}

				public void Initialize ()
				{
						if (!HasItem ()) {
								return;
						}
						//Init
						m_item.Init ();

						RoomItemStatus status = m_item.Status;

			// Image
			m_image.sprite = status.sprite; 

			((RectTransform)m_image.gameObject.transform).anchoredPosition = new Vector2 (status.rect.x, status.rect.y);
			((RectTransform)m_image.gameObject.transform).sizeDelta = new Vector2 (status.rect.width, status.rect.height);

						m_newIcon.Init (m_item);

						// Check Icon
						m_checkIcon.enabled = (m_item.Status.ID == RoomAssistant.main.CurrentID);

						ShowBuyImage (status);
				}

				void ShowBuyImage (RoomItemStatus _status)
				{
						// Item image
						if (_status.unlockLevel >= ProfileAssistant.main.local_profile.current_level) {
								m_money.Hide ();
								m_level.Show ();
								m_level.SetText (_status.unlockLevel);
								m_image.color = Color.black;
								return;
						}

						m_money.SetText (_status.money);
						m_money.IsVisble (_status.isUnlock == 0);

						m_image.color = Color.white;
				}

				public void OnClick ()
				{
						m_item.Checked ();
						RoomAssistant.main.CurrentID = m_item.Status.ID;

						if (RoomAssistant.main.PreviouseType != RoomAssistant.main.CurrentType) {
								RoomAssistant.main.PreviouseType = RoomAssistant.main.CurrentType;
						}

						m_newIcon.Init (m_item);

						// To next
						if (RoomTutoriAssistant.main.GetIsFirstRoomTutorial ()) {
								RoomTutorial.main.Next ();
						}

						RoomObjectManager.Instance.SetObject ();
				}

				bool HasItem ()
				{

						return (m_item) ? true : false;

				}

		}
}
