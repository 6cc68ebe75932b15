/*
 * Keeps one PlayerPrefs flag for the room tutorial, 1 meaning still to show and 0 finished. Awake
 * sets 1 only when the key is missing, so a first launch starts with it pending; the S and R keys
 * both set it back to 1.
 */
using UnityEngine;

public class RoomTutoriAssistant : MonoBehaviour {

	private static string KEY_IS_FIRST_ROOM_TUTORIAL = "KeyIsFirstRoomTutorial";

	public static RoomTutoriAssistant main;

	private void Awake() {
		main = this;

		if (!PlayerPrefs.HasKey(KEY_IS_FIRST_ROOM_TUTORIAL)) {
			PlayerPrefs.SetInt(KEY_IS_FIRST_ROOM_TUTORIAL, 1);
		}
	}

	private void Update() {
		if (Input.GetKeyDown(KeyCode.S)) {
			StartTutorial();
		}

		if (Input.GetKeyDown(KeyCode.R)) {
			Reset();
		}
	}

	public bool GetIsFirstRoomTutorial() {
		return PlayerPrefs.GetInt(KEY_IS_FIRST_ROOM_TUTORIAL) == 1;
	}

	public void StartTutorial() {
		PlayerPrefs.SetInt(KEY_IS_FIRST_ROOM_TUTORIAL, 1);
	}

	public void EndTutorial() {
		PlayerPrefs.SetInt(KEY_IS_FIRST_ROOM_TUTORIAL, 0);
	}

	public void Reset() {
		PlayerPrefs.SetInt(KEY_IS_FIRST_ROOM_TUTORIAL, 1);
	}
}
