using System.Collections;
using UnityEngine;

/// <summary>
/// One area of a map: the level buttons up to its door, the door, and its cherry node. stage is
/// the area's index in DoorAssistant.doorlockLevels.
/// </summary>
public class MapLocation : MonoBehaviour {

	public int stage;

	[SerializeField]
	Sprite m_background = null;

	/// <summary>
	/// The board of the levels in this area is drawn on this area's background.
	/// </summary>
	public void ApplyBackground() {
		FieldBackground.background = m_background;
	}

	public void CheckButtonAnimation() {
		foreach (LevelButton button in GetComponentsInChildren<LevelButton>(true)) {
			button.AnimationCheck();
		}
	}

	/// <summary>
	/// The cherry node of the area plays once its last level is passed. Its cherry level is
	/// stage + 1 and its timer is LevelCherryAssistant's timer at index stage, as BonusSito reads
	/// them.
	/// </summary>
	public IEnumerator EventCreateButtons() {
		int lastLevel = 0;
		foreach (LevelButton button in GetComponentsInChildren<LevelButton>(true)) {
			button.mapLocation = this;
			button.Initialize();
			lastLevel = Mathf.Max(lastLevel, button.level);
		}

		foreach (MapDoor door in GetComponentsInChildren<MapDoor>(true)) {
			door.localMap = this;
			door.mapCamera = LevelMap.mapCamera.gameObject;
		}

		int cherryLevel = stage + 1;
		foreach (CherryMap cherry in GetComponentsInChildren<CherryMap>(true)) {
			CherryTimer timer = LevelCherryAssistant.main.GetCherryTimer(stage);
			timer.Initialized(cherryLevel);
			cherry.Initialize(lastLevel, cherryLevel);
			cherry.CherryTimerAttach(timer);
		}
		yield break;
	}
}
