using UnityEngine;

/// <summary>
/// The scene's main camera. OnScreenResize fits the level's board into the screen share of the field area.
/// </summary>
[RequireComponent(typeof(Camera))]
public class GameCamera : MonoBehaviour
{
	public static GameCamera main;

	// World size of one slot of the board.
	[SerializeField]
	private float m_SlotSize = 1f;

	void Awake()
	{
		main = this;
		UIAssistant.onScreenResize += OnScreenResize;
	}

	public void OnScreenResize()
	{
		if (LevelProfile.main == null || FieldArea.size.x <= 0 || FieldArea.size.y <= 0 || FieldArea.screen_size.x <= 0 || FieldArea.screen_size.y <= 0 || Screen.height <= 0)
		{
			return;
		}
		float aspect = 1f * Screen.width / Screen.height;
		// World height the whole screen must show so that the board fills only the field area.
		float height = LevelProfile.main.height * m_SlotSize * FieldArea.screen_size.y / FieldArea.size.y;
		float width = LevelProfile.main.width * m_SlotSize * FieldArea.screen_size.x / FieldArea.size.x;
		GetComponent<Camera>().orthographicSize = Mathf.Max(height, width / aspect) / 2f;
	}
}
