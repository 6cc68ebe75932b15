using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A piece on the board, a child of its slot that slides to the slot's centre. id is its colour
/// (-1 for pieces without one); chipType names the kind: "SimpleChip", "SimpleBomb", "HLineBomb",
/// "VLineBomb", "ColorBomb" or "Sugar".
/// </summary>
public class Chip : MonoBehaviour
{
	public static readonly Color[] colors = {
		new Color(1f, 0.3f, 0.3f), new Color(0.3f, 0.8f, 0.3f), new Color(0.3f, 0.5f, 1f),
		new Color(1f, 0.9f, 0.2f), new Color(0.8f, 0.4f, 1f), new Color(1f, 0.6f, 0.2f)
	};

	const float BASE_SPEED = 6f;
	const float SKILL_DEATH_TIME = 1f;

	public Slot slot;
	public string chipType = "SimpleChip";
	public int id;
	public bool busy;
	public bool destroyable = true;
	public string jamType = "";
	public bool destroying;

	float m_Speed = BASE_SPEED;
	bool m_Flashing;
	bool m_Scored;
	bool m_SkillDying;
	SpriteRenderer m_Sprite;
	DebugPuzzleColor m_Skin;

	void Awake()
	{
		m_Sprite = GetComponentInChildren<SpriteRenderer>();
		m_Skin = GetComponent<DebugPuzzleColor>();
	}

	void Update()
	{
		if (m_Sprite)
		{
			Color c = m_Skin ? m_Sprite.color : id >= 0 && id < colors.Length ? colors[id] : Color.white;
			c.a = m_Flashing ? 0.5f + 0.5f * Mathf.Abs(Mathf.Sin(Time.time * 6f)) : 1f;
			m_Sprite.color = c;
		}
		if (!slot || destroying)
			return;
		Vector3 p = transform.localPosition;
		if (p == Vector3.zero)
		{
			m_Speed = BASE_SPEED;
			return;
		}
		if (ProjectParameters.main)
			m_Speed += ProjectParameters.main.chip_accele * Time.deltaTime;
		transform.localPosition = Vector3.MoveTowards(p, Vector3.zero, m_Speed * Time.deltaTime);
	}

	/// <summary>
	/// True once the chip rests at the centre of its slot.
	/// </summary>
	public bool IsSettled()
	{
		return slot && transform.localPosition == Vector3.zero;
	}

	public void ResetSpeed()
	{
		m_Speed = BASE_SPEED;
	}

	/// <summary>
	/// Takes the chip into the slot; it then slides there from where it is.
	/// </summary>
	public void MoveTo(Slot s)
	{
		if (slot && slot.chip == this)
			slot.chip = null;
		slot = s;
		s.chip = this;
		transform.SetParent(s.transform);
	}

	public void Flashing()
	{
		m_Flashing = true;
	}

	public void StopFlash()
	{
		m_Flashing = false;
	}

	/// <summary>
	/// Scores s tenths of a hundred points at the chip's slot; the crush that follows scores no more.
	/// </summary>
	public void SetScore(float s)
	{
		m_Scored = true;
		if (slot)
			slot.SetScore(Mathf.RoundToInt(s * 10f));
	}

	/// <summary>
	/// Crushes the chip: it scores, spreads its jam, sets off its bomb and leaves the slot after a
	/// short shrink.
	/// </summary>
	public void DestroyChip()
	{
		if (destroying || !destroyable)
			return;
		destroying = true;
		busy = true;
		if (!m_Scored)
			SetScore(1f);
		SessionAssistant.main.OnChipCrushed(this);
		if (slot && jamType != "")
			Jam.JamIt(slot, jamType);

		SimpleBomb simpleBomb = GetComponent<SimpleBomb>();
		if (simpleBomb)
			simpleBomb.Explode();
		CrossBomb crossBomb = GetComponent<CrossBomb>();
		if (crossBomb)
			crossBomb.Explode();
		UltraColorBomb colorBomb = GetComponent<UltraColorBomb>();
		if (colorBomb)
			colorBomb.Explode();

		StartCoroutine(VanishRoutine());
	}

	/// <summary>
	/// Crushed by a companion's skill: the chip stays in its slot, busy, while an ActiveSkillPuzzle
	/// plays the companion's sprites over it, and is then crushed.
	/// </summary>
	public void ActiveSkillDead(List<Sprite> sprites)
	{
		if (destroying || m_SkillDying || !destroyable)
			return;
		m_SkillDying = true;
		busy = true;
		StartCoroutine(SkillDeadRoutine(sprites));
	}

	/// <summary>
	/// Takes the chip off the board; with explode false it goes without scoring or setting off its
	/// bomb.
	/// </summary>
	public void HideChip(bool explode)
	{
		if (explode)
		{
			DestroyChip();
			return;
		}
		if (destroying)
			return;
		destroying = true;
		busy = true;
		StartCoroutine(VanishRoutine());
	}

	/// <summary>
	/// The player's swap, the usual value of ControlAssistant.swap.
	/// </summary>
	public static void Swap(Chip a, Chip b)
	{
		SessionAssistant.main.SwapByPlayer(a, b, true, false);
	}

	IEnumerator SkillDeadRoutine(List<Sprite> sprites)
	{
		ActiveSkillPuzzle puzzle = ContentAssistant.main.GetItem<ActiveSkillPuzzle>("ActiveSkillPuzzle");
		puzzle.transform.SetParent(transform);
		puzzle.transform.localPosition = Vector3.zero;
		Coroutine animation = StartCoroutine(puzzle.ActiveChipAnimation(sprites));
		yield return new WaitForSeconds(SKILL_DEATH_TIME);
		StopCoroutine(animation);
		Destroy(puzzle.gameObject);
		m_SkillDying = false;
		DestroyChip();
	}

	IEnumerator VanishRoutine()
	{
		Vector3 scale = transform.localScale;
		for (float t = 0f; t < 0.15f; t += Time.deltaTime)
		{
			transform.localScale = Vector3.Lerp(scale, Vector3.zero, t / 0.15f);
			yield return 0;
		}
		if (slot && slot.chip == this)
			slot.chip = null;
		Destroy(gameObject);
	}
}
