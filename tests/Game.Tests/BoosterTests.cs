using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The companions' boosters on the Field page, the bomb mixes and the crush
/// patterns they rest on. The board is level 61: 7x7, six colours, no target but the score.
/// </summary>
public class BoosterTests : GameTest
{
	const string GRID = "UI/Field/Portrait/BottomBar/BoosterPanel/BoosterGrid/MUBooster";

	static SessionAssistant Session { get { return SessionAssistant.main; } }
	static UserProfile Profile { get { return ProfileAssistant.main.local_profile; } }
	static Slot At(int x, int y) { return Slot.GetSlot(new int2(x, y)); }
	static Chip ChipAt(int x, int y) { return At(x, y).chip; }
	static bool Shown(string page) { return Host.Find("UI/" + page).activeSelf; }

	/// <summary>
	/// After the login bonus page has come up, starts the level without its tutorial and deals
	/// colours (x + 2y) mod 4, which make no line anywhere; 4 and 5 are left free.
	/// </summary>
	void Play(int level = 61)
	{
		PlayerPrefs.SetInt("Tutorial" + level, 1);
		StartGame();
		Host.Run(1f);
		Level.LoadLevel(level);
		Settle();
		foreach (Slot s in Slot.all.Values)
			if (s.chip)
				s.chip.id = (s.x + 2 * s.y) % 4;
	}

	static void Settle()
	{
		Assert.True(Host.RunUntil(() => Session.CanIWait() && !UnityEngine.Object.FindObjectOfType<IBoosterLogic>(), 10f));
	}

	/// <summary>Gives two of companion n-1, presses its button n (1..6) and waits for the booster to wait.</summary>
	static void Press(int n)
	{
		Profile["salmon" + (n - 1)] = 2;
		Assert.True(Host.Click(Host.Find(GRID + n)));
		Assert.True(Host.RunUntil(() => Session.m_IsSalmonWait, 5f));
		Assert.True(Shown("Booster"));
	}

	static void Tap(Chip chip)
	{
		Host.Tap(chip.transform.position);
	}

	/// <summary>The chips where the rule holds, and the others.</summary>
	static (Chip[] hit, Chip[] missed) Split(Func<Slot, bool> rule)
	{
		return (Slot.all.Values.Where(rule).Select(s => s.chip).ToArray(),
			Slot.all.Values.Where(s => !rule(s)).Select(s => s.chip).ToArray());
	}

	/// <summary>Runs until every chip hit is gone; at that moment every chip missed is still there.</summary>
	static void AssertCrush((Chip[] hit, Chip[] missed) split)
	{
		Assert.True(Host.RunUntil(() => split.hit.All(c => !c), 5f));
		Assert.All(split.missed, c => Assert.True(c));
	}

	// Each button's booster takes a tap on a chip of its colour, crushes its area, spends
	// one of its companions and counts the use; then the board plays on.
	[Theory]
	[InlineData(1, 0, "otter", "square")]
	[InlineData(2, 1, "turtle", "row")]
	[InlineData(3, 2, "rabbit", "column")]
	[InlineData(4, 3, null, "chip")]
	[InlineData(5, 4, "hamster", "colour")]
	[InlineData(6, 5, null, "chip")]
	public void BoosterButton_TapOnItsColour_CrushesSpendsOneAndCounts(int button, int id, string sito, string area)
	{
		Play();
		int x = id < 4 ? (id + 2) % 4 : 3;
		Chip target = ChipAt(x, 3);
		foreach (Chip c in id < 4 ? new[] { target } : new[] { target, ChipAt(0, 0), ChipAt(6, 5) })
			c.id = id;
		Press(button);
		var split = Split(s =>
		{
			int dx = Mathf.Abs(s.x - x), dy = Mathf.Abs(s.y - 3);
			switch (area)
			{
			case "square": return dx <= 1 && dy <= 1;
			case "row": return dy == 0;
			case "column": return dx == 0;
			case "colour": return s.chip.id == id;
			default: return dx == 0 && dy == 0;
			}
		});
		Tap(target);
		ActiveSkillPuzzle puzzle = null;
		if (button < 6)
			Assert.True(Host.RunUntil(() => (puzzle = UnityEngine.Object.FindObjectOfType<ActiveSkillPuzzle>())
				&& puzzle.GetComponent<SpriteRenderer>().sprite != null, 5f));
		AssertCrush(split);
		Settle();
		Assert.False(UnityEngine.Object.FindObjectOfType<ActiveSkillPuzzle>());
		if (button == 6)
			Assert.Equal("ColorBomb", ChipAt(3, 3).chipType);
		Assert.Equal(1, Profile["salmon" + (button - 1)]);
		var counts = Session.m_LevelPlayerData.sito;
		Assert.Equal(sito == null ? 0 : 1, counts.otter + counts.turtle + counts.rabbit + counts.hamster);
		if (sito != null)
			Assert.Equal(1, (int)typeof(SessionAssistant.SitoData).GetField(sito).GetValue(counts));
		Assert.True(Shown("Field"));
		Assert.True(Session.isPlaying);
	}

	// A line bomb under the turtle's line sweeps a band three rows high.
	[Fact]
	public void LineBooster_OnALineBomb_CrushesABandOfThree()
	{
		Play();
		FieldAssistant.main.AddPowerup(new int2(3, 3), "HLineBomb");
		Host.Step();
		Press(2);
		var split = Split(s => Mathf.Abs(s.y - 3) <= 1);
		Tap(ChipAt(3, 3));
		AssertCrush(split);
	}

	[Fact]
	public void Booster_TapOnAnotherColour_IsIgnored()
	{
		Play();
		Chip other = ChipAt(3, 3);
		other.id = 1;
		Press(1);
		Tap(other);
		Host.Run(2f);
		Assert.True(other);
		Assert.False(other.busy);
		Assert.True(Session.m_IsSalmonWait);
		Assert.Equal(2, Profile["salmon0"]);
		Assert.NotNull(UnityEngine.Object.FindObjectOfType<BoosterBomb>());
	}

	// Level 5: the apple at 3x5 holds no chip; a tap on it is ignored like another colour.
	[Theory]
	[InlineData(1)]
	[InlineData(3)]
	public void Booster_TapOnABlock_IsIgnored(int button)
	{
		Play(5);
		Chip target = ChipAt(button - 1, 0);
		Press(button);
		Host.Tap(At(3, 5).transform.position);
		Tap(target);
		Settle();
		Assert.False(target);
		Assert.Equal(1, Profile["salmon" + (button - 1)]);
	}

	// DeleateAllBurst: the waiting page's Cancel takes the booster away; the swap works again.
	[Fact]
	public void Cancel_WhileTheBoosterWaits_RemovesItAndGivesTheSwapBack()
	{
		Play();
		Press(3);
		Assert.True(Host.Click(Host.Find("UI/Booster/Cancel")));
		Settle();
		Assert.True(Shown("Field"));
		Assert.False(Session.m_IsSalmonWait);
		Assert.Equal(2, Profile["salmon2"]);

		ChipAt(0, 0).id = 1;
		ChipAt(1, 0).id = 1;
		ChipAt(2, 1).id = 1;
		int moves = Session.movesCount;
		Host.Drag(At(2, 1).transform.position, At(2, 0).transform.position);
		Settle();
		Assert.Equal(moves - 1, Session.movesCount);
	}

	// The Nyame gauge, full, sends the lightning after the next move: it strikes the board.
	[Fact]
	public void Lightning_AfterAMoveWithTheGaugeFull_StrikesTheBoard()
	{
		Play();
		UnityEngine.Object.FindObjectOfType<NyameCounter>().AddNyameCounter(225);
		ChipAt(0, 0).id = 1;
		ChipAt(1, 0).id = 1;
		ChipAt(2, 1).id = 1;
		Chip far = ChipAt(6, 6);
		Host.Drag(At(2, 1).transform.position, At(2, 0).transform.position);
		Assert.True(Host.RunUntil(() => Session.m_ThunderCount == 1, 10f));
		Settle();
		Assert.False(far);
	}

	[Theory]
	[InlineData("SimpleBomb", "SimpleBomb", "SimpleMix")]
	[InlineData("HLineBomb", "HLineBomb", "LineMix")]
	[InlineData("VLineBomb", "HLineBomb", "CrossMix")]
	[InlineData("SimpleBomb", "VLineBomb", "CrossSimpleMix")]
	[InlineData("SimpleChip", "ColorBomb", "UltraColorMix")]
	[InlineData("ColorBomb", "ColorBomb", "UltraColorMix")]
	[InlineData("SimpleChip", "SimpleBomb", null)]
	public void FindMix_NamesTheMixOfTwoChips(string a, string b, string mix)
	{
		SessionAssistant.Mix found = SessionAssistant.Mix.FindMix(a, b);
		Assert.Equal(mix, found == null ? null : found.function);
	}

	/// <summary>
	/// The player's match that leaves a bomb of colour id at x,y: the chip on the shape's first cell
	/// is swapped onto its second and lines up with the rest (four in a row, five, or three and
	/// three); a column's bomb then falls to x,y. The other plain chips are dealt afresh first.
	/// </summary>
	static void MatchBomb(string type, int x, int y, int id)
	{
		(int dx, int dy)[] shape = type switch
		{
			"HLineBomb" => new[] { (0, 1), (0, 0), (-1, 0), (1, 0), (2, 0) },
			"VLineBomb" => new[] { (-1, 1), (0, 1), (0, 0), (0, 2), (0, 3) },
			"SimpleBomb" => new[] { (-1, 0), (0, 0), (0, 1), (0, 2), (1, 0), (2, 0) },
			"ColorBomb" => new[] { (0, 1), (0, 0), (-2, 0), (-1, 0), (1, 0), (2, 0) },
			_ => null,
		};
		if (shape == null)
			return;
		foreach (Slot s in Slot.all.Values)
			if (s.chip.chipType == "SimpleChip")
				s.chip.id = (s.x + 2 * s.y) % 4;
		foreach (var (dx, dy) in shape.Where((c, i) => i != 1))
			ChipAt(x + dx, y + dy).id = id;
		Host.Drag(At(x + shape[0].dx, y + shape[0].dy).transform.position, At(x + shape[1].dx, y + shape[1].dy).transform.position);
		Settle();
		Assert.Equal(type, ChipAt(x, y).chipType);
	}

	// Bombs made by matches at 3x2 and 3x3; the one at 3x2 is swapped onto 3x3 and the
	// mix clears its pattern around 3x3.
	[Theory]
	[InlineData("SimpleBomb", "SimpleBomb", "square")]
	[InlineData("HLineBomb", "HLineBomb", "band")]
	[InlineData("HLineBomb", "VLineBomb", "cross")]
	[InlineData("VLineBomb", "SimpleBomb", "wide cross")]
	[InlineData("ColorBomb", "SimpleChip", "colour")]
	[InlineData("ColorBomb", "ColorBomb", "all")]
	public void BombMix_SwappedOnTheField_ClearsItsPattern(string moved, string other, string pattern)
	{
		Play();
		MatchBomb(moved, 3, 2, 4);
		MatchBomb(other, 3, 3, 5);
		int moves = Session.movesCount;
		int colour = ChipAt(3, 3).id;
		Func<Slot, bool> rule = s =>
		{
			int dx = Mathf.Abs(s.x - 3), dy = Mathf.Abs(s.y - 3);
			switch (pattern)
			{
			case "square": return dx <= 2 && dy <= 2;
			case "band": return dy <= 1;
			case "cross": return dx == 0 || dy == 0;
			case "wide cross": return dx <= 1 || dy <= 1;
			case "colour": return s.chip.id == colour || s.chip.chipType == "ColorBomb";
			default: return true;
			}
		};
		var split = Split(rule);
		Host.Drag(At(3, 2).transform.position, At(3, 3).transform.position);
		AssertCrush(split);
		Settle();
		Assert.Equal(moves - 1, Session.movesCount);
	}
}
