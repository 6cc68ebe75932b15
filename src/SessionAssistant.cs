/*
 * Drives one level of LevelProfile.main from StartSession to its result page. StartSession resets
 * the counters from the profile, builds the field and starts SessionRoutine. Each frame,
 * SessionRoutine waits for a still board, then crushes matches, then lets SlotGravity fill gaps,
 * and only when none of these acts does it check the target, the limit, a board with no move, or a
 * duel opponent's turn. Player swaps run in SwapRoutine beside it, and the m_Swapping and m_Busy
 * flags keep the loop and the idle hint out of a swap or cascade. A win or a loss saves the
 * profile, ends any tutorial and shows a page.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Runs the level of LevelProfile.main: takes the player's swaps, matches lines of three or more
/// of a colour, lets the chips fall, counts moves or time and the target, and ends in a win or a
/// loss with its result page.
/// </summary>
public class SessionAssistant : TutorialEventObject
{
	public static SessionAssistant main;

	/// <summary>
	/// Seconds of a still board before Update flashes a hint; SwapRoutine and StartSession set
	/// m_IdleTime back to zero.
	/// </summary>
	const float HINT_DELAY = 5f;

	/// <summary>
	/// One swap found by FindMoves: to is always the neighbour at x + 1 or y + 1 of from.
	/// </summary>
	public class Move
	{
		public int2 from;
		public int2 to;
	}

	public class Pair
	{
		public string a;
		public string b;

		public Pair(string _a, string _b)
		{
			a = _a;
			b = _b;
		}
	}

	/// <summary>
	/// What two swapped bombs do together: the PowerUpItem of the chip of type pair.a runs
	/// function with the other chip.
	/// </summary>
	public class Mix
	{
		public Pair pair;
		public string function;

		/// <summary>
		/// FindMix accepts either order, and SwapRoutine then swaps the chips so that a has
		/// pair.a's type; for example, a SimpleChip swapped with a ColorBomb finds UltraColorMix,
		/// and the ColorBomb runs it.
		/// </summary>
		static readonly List<Mix> mixes = new List<Mix> {
			new Mix("SimpleBomb", "SimpleBomb", "SimpleMix"),
			new Mix("HLineBomb", "HLineBomb", "LineMix"),
			new Mix("VLineBomb", "VLineBomb", "LineMix"),
			new Mix("HLineBomb", "VLineBomb", "CrossMix"),
			new Mix("VLineBomb", "HLineBomb", "CrossMix"),
			new Mix("HLineBomb", "SimpleBomb", "CrossSimpleMix"),
			new Mix("VLineBomb", "SimpleBomb", "CrossSimpleMix"),
			new Mix("ColorBomb", "ColorBomb", "UltraColorMix"),
			new Mix("ColorBomb", "SimpleChip", "UltraColorMix"),
			new Mix("ColorBomb", "SimpleBomb", "UltraColorMix"),
			new Mix("ColorBomb", "HLineBomb", "UltraColorMix"),
			new Mix("ColorBomb", "VLineBomb", "UltraColorMix")
		};

		Mix(string a, string b, string _function)
		{
			pair = new Pair(a, b);
			function = _function;
		}

		/// <summary>
		/// Returns the first entry matching in either order, or null for an unlisted pair such as
		/// two SimpleChips, which SwapRoutine treats as a plain swap.
		/// </summary>
		public static Mix FindMix(string a, string b)
		{
			foreach (Mix mix in mixes)
				if ((mix.pair.a == a && mix.pair.b == b) || (mix.pair.a == b && mix.pair.b == a))
					return mix;
			return null;
		}
	}

	public class SitoData
	{
		public int otter;
		public int hamster;
		public int turtle;
		public int rabbit;
	}

	/// <summary>
	/// What the player did in this level.
	/// </summary>
	public class LevelPlayerData
	{
		public SitoData sito = new SitoData();
	}

	/// <summary>
	/// Chips of lines that share a chip, joined by FindSolutions; longestH and longestV hold the
	/// longest row and column line in it, which GetPowerup reads.
	/// </summary>
	class Solution
	{
		public List<Chip> chips = new List<Chip>();
		public int longestH;
		public int longestV;
	}

	/// <summary>
	/// True from StartSession until WinRoutine or LoseRoutine starts; Update, swaps, hints and the
	/// loop do nothing while it is false.
	/// </summary>
	public bool isPlaying;
	/// <summary>
	/// True for the half second between a result and its page.
	/// </summary>
	public bool wait;
	public bool m_IsTimerCount = true;
	public bool m_IsSalmonWait;
	public bool isChallenge;
	public bool m_IsTutorialed;
	public bool m_targetIsReached;
	public bool isFirstClear;
	public bool reachedTheTarget { get { return m_targetIsReached; } }

	/// <summary>
	/// Counts started swaps; AITurnRoutine watches it change to know that the hand's swap has
	/// begun.
	/// </summary>
	public int swapEvent;
	public int matchCount;
	public int eventCount;
	public int movesCount;
	public float timeLeft;
	public int m_ThunderCount;
	public int challengeLevel;
	public int challengeCount;
	public int seedCount;
	public int score;
	public int stars;
	public int sugarDropped;
	public int[] countOfEachTargetCount = new int[6];
	public LevelPlayerData m_LevelPlayerData = new LevelPlayerData();

	bool m_Swapping;
	/// <summary>
	/// Set whenever the loop finds motion, matches or gaps, and cleared only when the board rests
	/// with a move left, so CanIWait stays false through a whole cascade.
	/// </summary>
	bool m_Busy;
	bool m_AITurn;
	/// <summary>
	/// Match rounds since the board last came to rest; it multiplies each chip's score.
	/// </summary>
	int m_Cascade;
	float m_IdleTime;
	/// <summary>
	/// The two chips of the last swap; Match prefers one of them as the chip kept for a new bomb.
	/// </summary>
	List<Chip> m_Moved = new List<Chip>();
	GameObject m_Tutorial;

	void Awake()
	{
		main = this;
	}

	void Update()
	{
		if (!isPlaying)
			return;
		// A stage that has handed over its finish is over.
		if (m_IsTutorialed && m_TutorialFinish != null)
			m_IsTutorialed = false;
		// Counts down only on time levels, stops while paused or once the target is reached, and
		// is clamped at zero so IsLimitReached sees the end.
		if (LevelProfile.main.limitation == Limitation.Time && m_IsTimerCount && !m_IsSalmonWait && !m_targetIsReached)
			timeLeft = Mathf.Max(0f, timeLeft - Time.deltaTime);

		if (CanIWait() && !m_IsSalmonWait && !m_Tutorial)
		{
			m_IdleTime += Time.deltaTime;
			if (m_IdleTime >= HINT_DELAY)
			{
				// The hint shows only once, because m_IdleTime cannot climb back from
				// float.MinValue until a swap or new session sets it to zero.
				m_IdleTime = float.MinValue;
				ShowHint();
			}
		}
	}

	/// <summary>
	/// Starts LevelProfile.main on a new field.
	/// </summary>
	public void StartSession()
	{
		// Stops the last session's loop, swap, opponent and tutorial routines before the state
		// they read is reset.
		StopAllCoroutines();
		LevelProfile profile = LevelProfile.main;

		score = 0;
		stars = 0;
		seedCount = 0;
		sugarDropped = 0;
		movesCount = profile.moveCount;
		timeLeft = profile.duration;
		// A copy, so OnChipCrushed counts down this session only and a replay starts from the
		// profile's counts.
		countOfEachTargetCount = (int[])profile.countOfEachTargetCount.Clone();
		m_LevelPlayerData = new LevelPlayerData();
		m_targetIsReached = false;
		isFirstClear = false;
		m_IsSalmonWait = false;
		m_IsTimerCount = true;
		m_IsTutorialed = false;
		m_TutorialAction = null;
		m_TutorialFinish = null;
		m_Swapping = false;
		m_AITurn = false;
		m_Cascade = 0;
		m_IdleTime = 0f;
		m_Moved.Clear();
		DuelTargetPanel.playerTurn = true;
		ControlAssistant.swap = Chip.Swap;
		if (m_Tutorial)
			Destroy(m_Tutorial);
		m_Tutorial = null;

		FieldAssistant.main.CreateField();
		// Holds hints off until the loop's first pass finds the new board at rest.
		m_Busy = true;
		isPlaying = true;
		wait = false;
		StartTutorial();
		StartCoroutine(SessionRoutine());
	}

	void StartTutorial()
	{
		TutorialAssistant assistant = TutorialAssistant.main;
		LevelProfile profile = LevelProfile.main;
		// No tutorial runs on cherry levels or challenges; the stage object comes from the index
		// of the level in m_TutorialStageNumber, and a PlayerPrefs key of m_TutorialKey plus the
		// level number set to 1 skips it.
		if (!assistant || profile.cherry || isChallenge)
			return;
		int i = System.Array.IndexOf(assistant.m_TutorialStageNumber, profile.level);
		if (i < 0 || i >= assistant.m_TutorialObject.Length || !assistant.m_TutorialObject[i])
			return;
		if (PlayerPrefs.GetInt(assistant.m_TutorialKey + profile.level, 0) == 1)
			return;
		m_Tutorial = Instantiate(assistant.m_TutorialObject[i]);
		m_IsTutorialed = true;
		StartCoroutine(TutorialRoutine(m_Tutorial));
	}

	IEnumerator TutorialRoutine(GameObject tutorial)
	{
		// The stage finds its manager and camera in its Start, which runs first.
		yield return 0;
		yield return 0;
		if (!tutorial)
			yield break;
		TutorialEvent stage = tutorial.GetComponent<TutorialEvent>();
		MonoBehaviour behaviour = stage as MonoBehaviour;
		if (!behaviour)
			yield break;
		// Runs on the stage's own behaviour and clears m_IsTutorialed only after the stage's event
		// has ended.
		yield return behaviour.StartCoroutine(stage.TutorialEvent());
		m_IsTutorialed = false;
	}

	void EndTutorial()
	{
		// With a finish handed over, the stage object is left alive after TutorialFinishPlay runs;
		// otherwise it is destroyed.
		bool finishing = m_TutorialFinish != null;
		TutorialFinishPlay();
		if (!finishing && m_Tutorial)
			Destroy(m_Tutorial);
		m_Tutorial = null;
		m_IsTutorialed = false;
	}

	/// <summary>
	/// True while the session plays and the board is still: nothing falls, swaps or breaks.
	/// </summary>
	public bool CanIWait()
	{
		return isPlaying && !m_Swapping && !m_Busy && IsStill();
	}

	bool IsStill()
	{
		foreach (Slot s in Slot.all.Values)
			if (s && s.chip && (s.chip.busy || s.chip.destroying || !s.chip.IsSettled()))
				return false;
		return true;
	}

	IEnumerator SessionRoutine()
	{
		while (isPlaying)
		{
			// Each step that acts continues to the next frame, so the target and the limit are
			// checked only on a board at rest with no match and no gap.
			yield return 0;
			if (m_Swapping)
				continue;
			if (!IsStill())
			{
				m_Busy = true;
				continue;
			}
			List<Solution> solutions = FindSolutions();
			if (solutions.Count > 0)
			{
				m_Busy = true;
				Match(solutions);
				continue;
			}
			if (SlotGravity.Gravity())
			{
				m_Busy = true;
				continue;
			}
			m_Cascade = 0;
			m_Moved.Clear();
			UpdateTarget();
			// A salmon wait or an open booster holds the end checks but clears m_Busy.
			if (m_IsSalmonWait || FindObjectOfType<IBoosterLogic>())
			{
				m_Busy = false;
				continue;
			}
			if (m_targetIsReached)
			{
				yield return StartCoroutine(WinRoutine());
				yield break;
			}
			if (IsLimitReached())
			{
				// This branch is reached only when the target is not yet met, so it shows the loss
				// page unless a score level reached its first star score.
				if (LevelProfile.main.target == FieldTarget.None && score >= LevelProfile.main.firstStarScore)
					yield return StartCoroutine(WinRoutine());
				else
					yield return StartCoroutine(LoseRoutine());
				yield break;
			}
			// With no move left, the chips get new colours, and the next frame checks the board
			// again.
			if (FindMoves().Count == 0)
			{
				Shuffle();
				continue;
			}
			// The player's move set playerTurn to false, so the opponent plays once the board
			// rests; m_AITurn keeps this to one routine at a time.
			if (LevelProfile.main.target == FieldTarget.Duel && !DuelTargetPanel.playerTurn && !m_AITurn)
				StartCoroutine(AITurnRoutine());
			m_Busy = false;
		}
	}

	bool IsLimitReached()
	{
		if (LevelProfile.main.limitation == Limitation.Time)
			return timeLeft <= 0f;
		return movesCount <= 0;
	}

	void UpdateTarget()
	{
		LevelProfile profile = LevelProfile.main;
		bool reached = false;
		switch (profile.target)
		{
		case FieldTarget.None:
			reached = score >= profile.firstStarScore;
			break;
		case FieldTarget.Jelly:
			// Jelly is met with no jelly left, Block with no block but branches, Color when every
			// count is at or below zero, and Jam when each present slot has a jam.
			reached = !Slot.all.Values.Any(s => s && s.jelly > 0);
			break;
		case FieldTarget.Block:
			reached = !Slot.all.Values.Any(s => s && s.block && !(s.block is Branch));
			break;
		case FieldTarget.Color:
			reached = countOfEachTargetCount.All(c => c <= 0);
			break;
		case FieldTarget.Sugar:
			reached = sugarDropped >= profile.sugarCount;
			break;
		case FieldTarget.Jam:
			reached = Slot.all.Values.All(s => !s || Jam.GetType(s) != "");
			break;
		case FieldTarget.Duel:
			// More than half of all slots must hold Jam A; on a 7 by 7 board that is 25, since 25
			// * 2 = 50 > 49.
			reached = Slot.all.Values.Count(s => s && Jam.GetType(s) == "Jam A") * 2 > Slot.all.Count;
			break;
		}
		// A score level plays on to its last move; the others end as soon as they are done.
		m_targetIsReached = reached && profile.target != FieldTarget.None;
		if (profile.target == FieldTarget.None && reached && IsLimitReached())
			m_targetIsReached = true;
	}

	/// <summary>
	/// Counts a crushed chip toward the colour target.
	/// </summary>
	public void OnChipCrushed(Chip chip)
	{
		if (!isPlaying || LevelProfile.main.target != FieldTarget.Color)
			return;
		// Only ids 0 to 5 count, and a count never drops below zero.
		if (chip.id >= 0 && chip.id < countOfEachTargetCount.Length && countOfEachTargetCount[chip.id] > 0)
			countOfEachTargetCount[chip.id]--;
	}

	/// <summary>
	/// Swaps two neighbouring chips; a swap that makes no match (and no bomb mix) goes back and
	/// costs nothing when onlyForMatching. byAI marks the opponent's move in a duel.
	/// </summary>
	public void SwapByPlayer(Chip a, Chip b, bool onlyForMatching, bool byAI)
	{
		if (!isPlaying || m_Swapping || !a || !b || !a.slot || !b.slot)
			return;
		if (a.busy || b.busy || a.slot.IsChipLocked() || b.slot.IsChipLocked())
			return;
		// Only edge neighbours pass: (2,3) and (3,3) give a distance of 1, but a diagonal
		// neighbour gives 2 and is refused.
		int2 d = a.slot.coord - b.slot.coord;
		if (Mathf.Abs(d.x) + Mathf.Abs(d.y) != 1)
			return;
		StartCoroutine(SwapRoutine(a, b, onlyForMatching, byAI));
	}

	IEnumerator SwapRoutine(Chip a, Chip b, bool onlyForMatching, bool byAI)
	{
		m_Swapping = true;
		m_Busy = true;
		m_IdleTime = 0f;
		// Hint flashes stop on a swap unless a tutorial runs.
		foreach (Slot s in Slot.all.Values)
			if (s && s.chip && !m_Tutorial)
				s.chip.StopFlash();

		Mix mix = Mix.FindMix(a.chipType, b.chipType);
		if (mix != null && mix.pair.a != a.chipType)
		{
			Chip c = a;
			a = b;
			b = c;
		}
		swapEvent++;
		ExchangeSlots(a, b);
		while (!a.IsSettled() || !b.IsSettled())
			yield return 0;

		// A bomb mix costs a move and skips matching: the bomb in a runs the mix function on b.
		if (mix != null)
		{
			MoveMade(byAI);
			PowerUpItem item = a.GetComponent<PowerUpItem>();
			if (item)
				item.MixPowerAction(mix.function, b);
			m_Swapping = false;
			yield break;
		}

		List<Solution> solutions = FindSolutions();
		// Only lines through a swapped chip count, so a line already on the board does not keep a
		// swap.
		bool matched = solutions.Any(s => s.chips.Contains(a) || s.chips.Contains(b));
		// A swap that makes no match is returned and costs nothing; without onlyForMatching, it
		// stays and costs a move.
		if (!matched && onlyForMatching)
		{
			ExchangeSlots(a, b);
			while (a && b && (!a.IsSettled() || !b.IsSettled()))
				yield return 0;
			m_Swapping = false;
			yield break;
		}

		m_Moved.Clear();
		m_Moved.Add(a);
		m_Moved.Add(b);
		// The opponent's matched chips are marked Jam B, so Match spreads Jam B from them.
		if (byAI)
			foreach (Solution s in solutions)
				foreach (Chip chip in s.chips)
					chip.jamType = "Jam B";
		MoveMade(byAI);
		m_Swapping = false;
	}

	/// <summary>
	/// Every move adds an event, but only the player's move costs a move count, hands over a duel
	/// turn and plays the tutorial action. At the Nyame limit, the counter resets and a
	/// BoosterLightning item is taken from ContentAssistant.
	/// </summary>
	void MoveMade(bool byAI)
	{
		EventCounter();
		if (byAI)
			return;
		movesCount--;
		if (LevelProfile.main.target == FieldTarget.Duel)
			DuelTargetPanel.playerTurn = false;
		TutorialActionPlay();

		NyameCounter nyame = FindObjectOfType<NyameCounter>();
		if (nyame && nyame.GetNyameCountLimit() && ContentAssistant.main)
		{
			nyame.Reset();
			ContentAssistant.main.GetItem("BoosterLightning");
		}
	}

	void ExchangeSlots(Chip a, Chip b)
	{
		// Both slots are read before moving, since MoveTo changes a.slot.
		Slot sa = a.slot;
		Slot sb = b.slot;
		a.MoveTo(sb);
		b.MoveTo(sa);
	}

	/// <summary>
	/// The opponent of a duel plays its move with Ted's hand.
	/// </summary>
	IEnumerator AITurnRoutine()
	{
		m_AITurn = true;
		// It waits half a second, plays a random move through TedsHand, waits up to 2 s for
		// swapEvent to change and then for that swap to end, and gives the turn back even when no
		// move or hand was found.
		yield return new WaitForSeconds(0.5f);
		List<Move> moves = FindMoves();
		GameObject hand = ContentAssistant.main.GetItem("TedsHand");
		if (isPlaying && moves.Count > 0 && hand)
		{
			int swaps = swapEvent;
			hand.GetComponent<TedsHand>().Play(moves[Random.Range(0, moves.Count)]);
			for (float t = 0f; swapEvent == swaps && t < 2f; t += Time.deltaTime)
				yield return 0;
			while (m_Swapping)
				yield return 0;
		}
		DuelTargetPanel.playerTurn = true;
		m_AITurn = false;
	}

	bool IsMatchable(Chip chip)
	{
		// A chip with a negative id has no colour and never matches.
		return chip && chip.id >= 0 && !chip.busy && !chip.destroying && chip.IsSettled();
	}

	List<Solution> FindSolutions()
	{
		LevelProfile profile = LevelProfile.main;
		List<List<Chip>> lines = new List<List<Chip>>();
		List<bool> horizontal = new List<bool>();
		for (int pass = 0; pass < 2; pass++)
		{
			int outer = pass == 0 ? profile.height : profile.width;
			int inner = pass == 0 ? profile.width : profile.height;
			for (int o = 0; o < outer; o++)
			{
				List<Chip> run = new List<Chip>();
				// Pass 0 scans rows and pass 1 columns; the inner loop runs one past the edge with
				// no slot, which closes a run that reaches the border. In a row with ids 1 1 1 2
				// 2, the three 1s are kept when the first 2 arrives, and the two 2s are dropped at
				// the end.
				for (int i = 0; i <= inner; i++)
				{
					Slot s = i < inner ? Slot.GetSlot(pass == 0 ? new int2(i, o) : new int2(o, i)) : null;
					Chip chip = s ? s.chip : null;
					if (IsMatchable(chip) && run.Count > 0 && run[0].id == chip.id)
					{
						run.Add(chip);
						continue;
					}
					if (run.Count >= 3)
					{
						lines.Add(run);
						horizontal.Add(pass == 0);
					}
					run = new List<Chip>();
					if (IsMatchable(chip))
						run.Add(chip);
				}
			}
		}

		List<Solution> solutions = new List<Solution>();
		for (int i = 0; i < lines.Count; i++)
		{
			// A line that shares a chip with an earlier solution joins it; an L of a row of three
			// and a column of three sharing a corner becomes one solution of five chips with
			// longestH 3 and longestV 3.
			Solution joined = solutions.FirstOrDefault(s => s.chips.Intersect(lines[i]).Any());
			if (joined == null)
			{
				joined = new Solution();
				solutions.Add(joined);
			}
			foreach (Chip chip in lines[i])
				if (!joined.chips.Contains(chip))
					joined.chips.Add(chip);
			if (horizontal[i])
				joined.longestH = Mathf.Max(joined.longestH, lines[i].Count);
			else
				joined.longestV = Mathf.Max(joined.longestV, lines[i].Count);
		}
		return solutions;
	}

	string GetPowerup(Solution solution)
	{
		// A line of five gives a ColorBomb even when crossed; a cross gives a SimpleBomb; a line
		// of four gives a line bomb of its direction; a line of three gives nothing.
		if (solution.longestH >= 5 || solution.longestV >= 5)
			return "ColorBomb";
		if (solution.longestH >= 3 && solution.longestV >= 3)
			return "SimpleBomb";
		if (solution.longestH == 4)
			return "HLineBomb";
		if (solution.longestV == 4)
			return "VLineBomb";
		return null;
	}

	void Match(List<Solution> solutions)
	{
		m_Cascade++;
		foreach (Solution solution in solutions)
		{
			matchCount++;
			string jam = "";
			if (LevelProfile.main.target == FieldTarget.Duel)
				jam = solution.chips.Any(c => c.jamType == "Jam B") ? "Jam B" : "Jam A";
			else
				foreach (Chip chip in solution.chips)
					if (Jam.GetType(chip.slot) != "")
						jam = Jam.GetType(chip.slot);

			string powerup = GetPowerup(solution);
			Chip keep = null;
			if (powerup != null)
			{
				List<Chip> simple = solution.chips.Where(c => c.chipType == "SimpleChip").ToList();
				// The kept chip becomes the new bomb: a plain chip from the swap if there is one,
				// else the middle plain chip.
				keep = simple.FirstOrDefault(c => m_Moved.Contains(c));
				if (!keep && simple.Count > 0)
					keep = simple[simple.Count / 2];
			}

			// For example, four chips in the second cascade give (4 - 2) * 2 = 4 to each crushed
			// chip.
			float each = (solution.chips.Count - 2) * m_Cascade;
			foreach (Chip chip in solution.chips)
			{
				int2 coord = chip.slot.coord;
				// Blocks and jelly under every chip are crushed, including under the kept chip.
				FieldAssistant.main.BlockCrush(coord, true);
				FieldAssistant.main.JellyCrush(coord);
				if (jam != "")
					chip.jamType = jam;
				if (chip == keep)
					continue;
				chip.SetScore(each);
				chip.DestroyChip();
			}
			if (keep)
			{
				Jam.JamIt(keep.slot, jam);
				FieldAssistant.main.AddPowerup(keep.slot.coord, powerup);
			}

			NyameCounter nyame = FindObjectOfType<NyameCounter>();
			if (nyame)
				nyame.AddNyameCounter(solution.chips.Count);
		}
	}

	/// <summary>
	/// Every swap of neighbours that would make a match or mix two bombs.
	/// </summary>
	public List<Move> FindMoves()
	{
		List<Move> moves = new List<Move>();
		// Only right and upper neighbours are tried, so each pair is checked once.
		int2[] steps = { new int2(1, 0), new int2(0, 1) };
		foreach (Slot s in Slot.all.Values)
		{
			if (!CanSwap(s))
				continue;
			foreach (int2 step in steps)
			{
				Slot t = Slot.GetSlot(s.coord + step);
				if (!CanSwap(t))
					continue;
				// Each chip's colour is tested at the other's place.
				if (Mix.FindMix(s.chip.chipType, t.chip.chipType) != null
					|| MakesLine(s.coord, t.chip.id, s, t) || MakesLine(t.coord, s.chip.id, s, t))
					moves.Add(new Move { from = s.coord, to = t.coord });
			}
		}
		return moves;
	}

	bool CanSwap(Slot s)
	{
		return s && s.chip && !s.chip.busy && !s.chip.destroying && !s.IsChipLocked();
	}

	bool MakesLine(int2 coord, int id, Slot a, Slot b)
	{
		if (id < 0)
			return false;
		// Two chips of the colour on one axis, counted both ways, make a line of three with the
		// moved chip.
		return Same(coord, new int2(1, 0), id, a, b) + Same(coord, new int2(-1, 0), id, a, b) >= 2
			|| Same(coord, new int2(0, 1), id, a, b) + Same(coord, new int2(0, -1), id, a, b) >= 2;
	}

	int Same(int2 coord, int2 step, int id, Slot a, Slot b)
	{
		int n = 0;
		// Reads b where the walk meets a, and a where it meets b, as if the two were already
		// exchanged; it stops at the first missing slot, missing chip or other colour.
		for (int2 c = coord + step; ; c = c + step)
		{
			Slot s = Slot.GetSlot(c);
			if (s == a)
				s = b;
			else if (s == b)
				s = a;
			if (!s || !s.chip || s.chip.id != id)
				return n;
			n++;
		}
	}

	/// <summary>
	/// Deals new colours to the plain chips when no move is left.
	/// </summary>
	void Shuffle()
	{
		// Only free SimpleChips get new colours; bombs and locked chips keep theirs.
		List<Chip> chips = Slot.all.Values.Where(s => CanSwap(s) && s.chip.chipType == "SimpleChip").Select(s => s.chip).ToList();
		// After 100 tries without a move, the last colours stay, and the loop shuffles again on
		// its next frame.
		for (int attempt = 0; attempt < 100; attempt++)
		{
			foreach (Chip chip in chips)
				chip.id = -1;
			foreach (Chip chip in chips)
				chip.id = FieldAssistant.main.PickColor(chip.slot.coord);
			if (FindMoves().Count > 0)
				return;
		}
	}

	/// <summary>
	/// Flashes the two chips of a possible move.
	/// </summary>
	public void ShowHint()
	{
		if (!isPlaying)
			return;
		List<Move> moves = FindMoves();
		if (moves.Count == 0)
			return;
		Move move = moves[Random.Range(0, moves.Count)];
		// Slot.all is keyed by coordinate, so each move's ends are found directly.
		Slot.all[move.from].chip.Flashing();
		Slot.all[move.to].chip.Flashing();
	}

	/// <summary>
	/// Starts the chips' fall again from the base speed.
	/// </summary>
	public void ChipAccele()
	{
		foreach (Slot s in Slot.all.Values)
			if (s && s.chip)
				s.chip.ResetSpeed();
	}

	/// <summary>
	/// One more move or skill: a block takes one unforced hit an event.
	/// </summary>
	public void EventCounter()
	{
		eventCount++;
	}

	IEnumerator WinRoutine()
	{
		isPlaying = false;
		wait = true;
		LevelProfile level = LevelProfile.main;
		// The time bonus is 10 per whole second, so 12.7 s gives 120; the move bonus is 50 per
		// move left, so 3 moves give 150.
		if (level.limitation == Limitation.Time)
			score += Mathf.FloorToInt(timeLeft) * 10;
		else
			score += Mathf.Max(0, movesCount) * 50;
		// A win earns at least one star, even below the first star score, since target levels can
		// end early.
		stars = score >= level.thirdStarScore ? 3 : score >= level.secondStarScore ? 2 : 1;
		seedCount = stars;

		ProfileAssistant.main.local_profile["seed"] += seedCount;
		if (isChallenge)
		{
			challengeCount++;
			// A won challenge closes its cherry node until the node's timer runs out.
			CherryTimer timer = LevelCherryAssistant.main.GetCherryTimer(LevelCherryAssistant.main.currentLevel - 1);
			// The index currentLevel - 1 matches MapLocation, whose cherry level is stage + 1.
			timer.SaveNowTime();
			timer.Initialized(LevelCherryAssistant.main.currentLevel);
		}
		else if (!level.cherry)
			SaveClear(level);
		UserProfileUtils.WriteProfileOnDevice(ProfileAssistant.main.local_profile);
		EndTutorial();

		yield return new WaitForSeconds(0.5f);
		wait = false;
		UIAssistant.main.ShowPage(isChallenge ? "ChallengeClear" : "YouWin");
	}

	void SaveClear(LevelProfile level)
	{
		var profile = ProfileAssistant.main.local_profile;
		// A first clear raises clear_level and gives a flower and a life; the score is kept only
		// if it beats the saved one.
		isFirstClear = profile.clear_level < level.level;
		if (isFirstClear)
		{
			profile.clear_level = level.level;
			profile.flower++;
			profile["life"] += 1;
		}
		// A door level stays current until its door opens the next area.
		if (profile.current_level == level.level && level.level + 1 < Level.all.Count && !IsDoorLevel(level.level))
			profile.current_level = level.level + 1;
		if (profile.GetScore(level.level) < score)
			profile.SetScore(level.level, score);
	}

	bool IsDoorLevel(int level)
	{
		return DoorAssistant.main && System.Array.IndexOf(DoorAssistant.main.doorlockLevels, level) >= 0;
	}

	IEnumerator LoseRoutine()
	{
		isPlaying = false;
		wait = true;
		// A lost challenge resets its streak, and a life is lost on any level but a cherry level.
		if (isChallenge)
			challengeCount = 0;
		if (!LevelProfile.main.cherry)
		{
			ProfileAssistant.main.local_profile["life"]--;
			ProfileAssistant.main.SaveUserInventory();
		}
		EndTutorial();
		yield return new WaitForSeconds(0.5f);
		wait = false;
		UIAssistant.main.ShowPage("YouLose");
	}
}
