using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One map of LevelList: its areas (MapLocation) and the map camera, which the player drags
/// within the areas opened so far. main and the statics follow the map that is enabled.
/// </summary>
public class LevelMap : MonoBehaviour {

	public static LevelMap main;
	public static Camera mapCamera;
	public static List<LevelButton> levelButtons = new List<LevelButton>();

	public bool isMoveStop;

	[SerializeField]
	Camera m_mapCamera = null;
	[SerializeField]
	List<MapLocation> m_locations = new List<MapLocation>();

	Vector2 m_moveMin;
	Vector2 m_moveMax;
	bool m_isDrag;
	Vector3 m_dragPosition;

	/// <summary>
	/// The map takes taps only while its page (with LevelButtonLevelListUI) is the one on screen.
	/// </summary>
	public bool isPopup {
		get { return FindObjectOfType<LevelButtonLevelListUI>() == null; }
	}

	void Awake() {
		mapCamera = m_mapCamera;
		foreach (MapLocation location in m_locations) {
			StartCoroutine(location.EventCreateButtons());
		}
	}

	void OnEnable() {
		main = this;
		mapCamera = m_mapCamera;
		levelButtons = new List<LevelButton>(GetComponentsInChildren<LevelButton>(true));
		SetMapMoveClamp();
	}

	void Update() {
		if (isMoveStop || isPopup) {
			m_isDrag = false;
			return;
		}

		if (Input.GetMouseButtonDown(0)) {
			m_isDrag = true;
			m_dragPosition = m_mapCamera.ScreenToWorldPoint(Input.mousePosition);
		} else if (m_isDrag && Input.GetMouseButton(0)) {
			Vector3 position = m_mapCamera.ScreenToWorldPoint(Input.mousePosition);
			MoveCamera(m_mapCamera.transform.position + m_dragPosition - position);
			m_dragPosition = m_mapCamera.ScreenToWorldPoint(Input.mousePosition);
		}

		if (Input.GetMouseButtonUp(0)) {
			m_isDrag = false;
		}
	}

	/// <summary>
	/// Brings the camera to the button of _level, or of the highest level below it on this map,
	/// or of the map's first level.
	/// </summary>
	public void WarpLevel(int _level) {
		SetMapMoveClamp();
		LevelButton target = null;
		LevelButton first = null;
		foreach (LevelButton button in GetComponentsInChildren<LevelButton>(true)) {
			if (first == null || button.level < first.level) {
				first = button;
			}
			if (button.level <= _level && (target == null || button.level > target.level)) {
				target = button;
			}
		}

		if (target == null) {
			target = first;
		}
		if (target != null) {
			MoveCamera(target.transform.position);
		}
	}

	/// <summary>
	/// The camera moves within the level buttons of the areas up to unlock_stage; before any of
	/// them is open, it stays on the first area.
	/// </summary>
	public void SetMapMoveClamp() {
		int unlock = ProfileAssistant.main.local_profile.unlock_stage;
		List<MapLocation> open = m_locations.FindAll(location => location.stage <= unlock);
		if (open.Count == 0 && m_locations.Count > 0) {
			open.Add(m_locations[0]);
		}

		bool isSet = false;
		foreach (MapLocation location in open) {
			foreach (LevelButton button in location.GetComponentsInChildren<LevelButton>(true)) {
				Vector2 position = button.transform.position;
				m_moveMin = isSet ? Vector2.Min(m_moveMin, position) : position;
				m_moveMax = isSet ? Vector2.Max(m_moveMax, position) : position;
				isSet = true;
			}
		}
		MoveCamera(m_mapCamera.transform.position);
	}

	/// <summary>
	/// Shows the area after _location and returns it (null after the last one); with _isFocus the
	/// camera goes to it.
	/// </summary>
	public MapLocation ShowNextLocation(MapLocation _location, bool _isFocus) {
		int index = m_locations.IndexOf(_location) + 1;
		if (index <= 0 || index >= m_locations.Count) {
			return null;
		}

		MapLocation next = m_locations[index];
		next.gameObject.SetActive(true);
		if (_isFocus) {
			MoveCamera(next.transform.position);
		}
		return next;
	}

	void MoveCamera(Vector3 _position) {
		Transform cameraTransform = m_mapCamera.transform;
		float x = Clamp.F_Clamp(_position.x, m_moveMin.x, m_moveMax.x);
		float y = Clamp.F_Clamp(_position.y, m_moveMin.y, m_moveMax.y);
		cameraTransform.position = new Vector3(x, y, cameraTransform.position.z);
	}
}
