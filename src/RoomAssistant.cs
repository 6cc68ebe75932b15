/*
 * Singleton holding the room's current and previous selection and a sprite-loaded flag. EnterRoom
 * shows the loading page and polls every frame until the sprites are loaded and no UI animation
 * runs. It then shows the Room page and moves the game camera.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RoomAssistant : MonoBehaviour
{
		public static RoomAssistant main = null;

		public int CurrentID { set; get; }

		// Type name
		public string CurrentType { set; get; }

		public int PreviouseID { set; get; }

		public string PreviouseType { set; get; }

		public bool IsLoadSprite { set; get; }

		void Awake ()
		{
				main = this;
				CurrentID = 0;
		}

		public void EnterRoom ()
		{
				StartCoroutine (EnterRoomRoutine ());
		}

		IEnumerator EnterRoomRoutine ()
		{
				UIAssistant.main.ShowPage ("Loading");
		
				while (true) {
						if (main.IsLoadSprite && CPanel.uiAnimation <= 0) {
								UIAssistant.main.ShowPage ("Room");
								GameCamera.main.transform.position = new Vector3 (0f, 20f, -10f);
								break;
						}
						yield return 0;
				}
		}

		void Start ()
		{
		}

		void Update ()
		{
		}
}
