using UnityEngine;
using Berry.Utils;

/// <summary>
/// The player's hand on the board: a press on a slot and a drag toward a neighbour swaps their
/// chips through swap.
/// </summary>
public class ControlAssistant : MonoBehaviour
{
	public static ControlAssistant main;

	/// <summary>
	/// What a drag does with the two chips; Chip.Swap unless a booster takes the drag over.
	/// </summary>
	public static System.Action<Chip, Chip> swap = Chip.Swap;

	const float DRAG_DISTANCE = 0.4f;

	Slot m_Pressed;
	Vector2 m_PressPoint;

	void Awake()
	{
		main = this;
	}

	void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			m_Pressed = CanControl() ? GetSlotFromTouch() : null;
			m_PressPoint = GetTouchPoint();
		}
		if (m_Pressed && (Input.GetMouseButton(0) || Input.GetMouseButtonUp(0)))
		{
			Vector2 delta = GetTouchPoint() - m_PressPoint;
			if (delta.magnitude >= DRAG_DISTANCE)
			{
				Side side;
				if (Mathf.Abs(delta.x) > Mathf.Abs(delta.y))
					side = delta.x > 0 ? Side.Right : Side.Left;
				else
					side = delta.y > 0 ? Side.Top : Side.Bottom;
				Slot from = m_Pressed;
				Slot to = Slot.GetSlot(from.coord + side.SideOffset());
				m_Pressed = null;
				if (to && from.chip && to.chip && CanControl())
					swap(from.chip, to.chip);
			}
		}
		if (Input.GetMouseButtonUp(0))
			m_Pressed = null;
	}

	bool CanControl()
	{
		SessionAssistant session = SessionAssistant.main;
		return session && session.CanIWait() && !session.m_IsSalmonWait && DuelTargetPanel.playerTurn
			&& !FindObjectOfType<IBoosterLogic>();
	}

	Vector2 GetTouchPoint()
	{
		Vector3 screen = Input.touchCount > 0 ? (Vector3)Input.GetTouch(0).position : Input.mousePosition;
		return Camera.main.ScreenToWorldPoint(screen);
	}

	/// <summary>
	/// The slot under the finger or the mouse; slots whose collider is off are not found.
	/// </summary>
	public Slot GetSlotFromTouch()
	{
		Collider2D hit = Physics2D.OverlapPoint(GetTouchPoint());
		return hit ? hit.GetComponent<Slot>() : null;
	}
}
