/*
 * Plays whole levels through Host and checks the board's rules and results: matches and refills,
 * swaps that go back, move and time limits, star thresholds, jam spreading, apples and a duel
 * opponent. Each test begins in Start, which fixes the login date and the random seed, and then
 * loads a level and waits in Settle until the session accepts a move. Paint then recolours the
 * board so that only the cells a test names can line up. Swap drags from one slot to another and
 * settles again.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The board: playing a level, its results and the rules they rest on.
/// </summary>
public class BoardTests : GameTest
{
	static SessionAssistant Session { get { return SessionAssistant.main; } }
	static UserProfile Profile { get { return ProfileAssistant.main.local_profile; } }
	static bool Shown(string page) { return Host.Find("UI/" + page).activeSelf; }
	static Slot At(int x, int y) { return Slot.GetSlot(new int2(x, y)); }
	static Chip ChipAt(int x, int y) { return At(x, y).chip; }

	/// <summary>A later launch on a day whose login bonus is taken; new chips come in a fixed order.</summary>
	void Start()
	{
		DateTimeAssistant.SaveDateTime("LOGIN_TIME", System.DateTime.Now);
		StartGame();
		Random.InitState(1);
	}

	void Play(int level)
	{
		Start();
		Level.LoadLevel(level);
		Settle();
	}

	static void Settle()
	{
		// Waits until the session accepts a move or the level is over; the assert fails the test
		// if neither happens within 10 seconds.
		Assert.True(Host.RunUntil(() => Session.CanIWait() || !Session.isPlaying, 10f));
	}

	static void Swap(int x1, int y1, int x2, int y2)
	{
		// A drag from one slot's world position to the other's is the player's swap gesture.
		Host.Drag(At(x1, y1).transform.position, At(x2, y2).transform.position);
		Settle();
	}

	/// <summary>Deals plain chips whose colours make no line anywhere, (x + 2y) mod 4; then the given cells.</summary>
	static void Paint(params (int x, int y, int id)[] cells)
	{
		foreach (Slot s in Slot.all.Values)
		{
			// Bombs and other special chips are replaced by plain ones so that no power-up goes
			// off; Sugar chips are kept as they are.
			if (s.chip && s.chip.chipType != "SimpleChip" && s.chip.chipType != "Sugar")
			{
				Object.Destroy(s.chip.gameObject);
				FieldAssistant.main.CreateChip(s, 0, "SimpleChip");
			}
			// Example: along a row x steps by one, so colours run 0,1,2,3; up a column y steps by
			// two, so they alternate, as in 0,2,0; neither gives three alike.
			if (s.chip && s.chip.chipType == "SimpleChip")
				s.chip.id = (s.x + 2 * s.y) % 4;
		}
		// The named cells are set last, so they are the only chips that can line up.
		foreach (var c in cells)
			ChipAt(c.x, c.y).id = c.id;
	}

	static bool NoHole()
	{
		// A slot that can't hold a chip is skipped; every other slot needs a chip at rest.
		return Slot.all.Values.All(s => !s.CanHoldChip() || (s.chip && s.chip.IsSettled()));
	}

	// A level button starts the level; one move clears its jellies and wins.
	[Fact]
	public void Level_PlayedToAWin_ShowsResultsAndSavesTheClear()
	{
		Start();
		// Level 3 is one past the cleared level, so winning it counts as a first clear.
		Profile.current_level = 3;
		Profile.clear_level = 2;
		Level.LoadLevel(3);
		Settle();
		Assert.True(Shown("Field"));
		// Level 3 is 6 by 6.
		Assert.Equal(36, Slot.all.Count);
		Assert.Equal(12, Session.movesCount);

		Swap(3, 1, 3, 2);
		Assert.True(Host.RunUntil(() => Shown("YouWin"), 5f));
		Host.Run(1.5f);

		Assert.True(Session.isFirstClear);
		Assert.InRange(Session.stars, 1, 3);
		Image drink = Host.Find("UI/YouWin/Drink/Image").GetComponent<Image>();
		Assert.Equal("Result" + Session.stars, drink.sprite.name);
		Assert.Equal(Vector3.one, drink.transform.localScale);
		Assert.Equal("Result" + Session.stars, AudioAssistant.main.last_shot);
		// The count text begins with the seed count and is closed by '個'; only the part before
		// that character is compared.
		Assert.Equal(Session.seedCount.ToString(), Host.Find("UI/YouWin/Poko").GetComponent<Text>().text.Split('個')[0]);
		Assert.Equal(2, Host.Find("UI/YouWin/Reward").transform.childCount);
		UserProfile saved = UserProfileUtils.ReadProfileFromDevice();
		Assert.Equal(3, saved.clear_level);
		// The win saves level 3 as cleared and moves the current level on to 4.
		Assert.Equal(4, saved.current_level);
		Assert.Equal(Session.score, saved.GetScore(3));
		Assert.Equal(1, saved.flower);
	}

	// Running out of time loses and saves nothing.
	[Fact]
	public void Level_RunOutOfTime_LosesAndSavesNoScore()
	{
		Play(9);
		Assert.Equal(Limitation.Time, LevelProfile.main.limitation);
		Host.Run(29f);
		// The level is still running at 29 seconds and is lost within three more.
		Assert.True(Session.isPlaying);
		Assert.True(Host.RunUntil(() => Shown("YouLose"), 3f));
		Assert.Equal(0, Profile.clear_level);
		UserProfile saved = UserProfileUtils.ReadProfileFromDevice();
		Assert.Equal(0, saved.GetScore(9));
	}

	[Fact]
	public void Match_ThreeInARowAndInAColumn_ClearFallAndRefill()
	{
		Play(3);
		Paint((0, 0, 1), (1, 0, 1), (2, 1, 1));
		Chip[] row = { ChipAt(0, 0), ChipAt(1, 0), ChipAt(2, 1) };
		Chip above = ChipAt(1, 1);
		// Example: the colour-1 chip at 2,1 moves to 2,0 and lines up with 0,0 and 1,0.
		Swap(2, 1, 2, 0);
		Assert.All(row, c => Assert.False(c));
		// The chip above 1,0 falls into the cleared cell, so the same object now sits there.
		Assert.Same(above, ChipAt(1, 0));
		Assert.True(NoHole());
		// A matching swap spends one of the 12 moves.
		Assert.Equal(11, Session.movesCount);

		// Painted again after the refill: colour 2 at 5,3 and 5,4, and at 4,5, which the swap
		// moves to 5,5.
		Paint((5, 3, 2), (5, 4, 2), (4, 5, 2));
		Chip[] column = { ChipAt(5, 3), ChipAt(5, 4), ChipAt(4, 5) };
		int score = Session.score;
		Swap(4, 5, 5, 5);
		Assert.All(column, c => Assert.False(c));
		Assert.True(Session.score > score);
		Assert.True(NoHole());
	}

	[Fact]
	public void Swap_WithoutMatch_GoesBackAndCostsNothing()
	{
		Play(3);
		// Leaves one matching swap elsewhere on the board; the swap tested here exchanges colours
		// 0 and 1 and makes no line.
		Paint((0, 5, 2), (1, 5, 2), (2, 4, 2));
		Chip a = ChipAt(4, 4), b = ChipAt(5, 4);
		Swap(4, 4, 5, 4);
		Assert.Same(a, ChipAt(4, 4));
		Assert.Same(b, ChipAt(5, 4));
		Assert.Equal(12, Session.movesCount);
	}

	[Fact]
	public void Limitation_LastMoveWithoutTheTarget_Loses()
	{
		Play(3);
		Paint((0, 5, 2), (1, 5, 2), (2, 4, 2));
		// With one move left, the match in row 5 is played but the target isn't reached, so the
		// level is lost.
		Session.movesCount = 1;
		Swap(2, 4, 2, 5);
		Assert.True(Host.RunUntil(() => Shown("YouLose"), 3f));
		Assert.False(Session.m_targetIsReached);
	}

	[Theory]
	[InlineData(1, 1, 3)]
	[InlineData(1, 100000, 2)]
	[InlineData(100000, 100000, 1)]
	public void Stars_FollowTheLevelsStarScores(int second, int third, int stars)
	{
		Play(3);
		// Example: with both thresholds at 1, any score gives three stars; at 100000, the score of
		// this win stays below both and gives one star.
		LevelProfile.main.secondStarScore = second;
		LevelProfile.main.thirdStarScore = third;
		Swap(3, 1, 3, 2);
		Assert.True(Host.RunUntil(() => Shown("YouWin"), 5f));
		Assert.Equal(stars, Session.stars);
	}

	[Fact]
	public void Jam_OnAMatchedChip_SpreadsOverTheWholeMatch()
	{
		Play(3);
		Paint((0, 5, 2), (1, 5, 2), (2, 4, 2));
		// The jam starts on one of the three chips the swap below will match.
		Jam.JamIt(At(0, 5), "Jam A");
		Swap(2, 4, 2, 5);
		Assert.All(new[] { At(0, 5), At(1, 5), At(2, 5) }, s => Assert.Equal("Jam A", Jam.GetType(s)));
	}

	// An apple of level 1 takes two moves beside it; breaking it gives its moves.
	[Fact]
	public void Apple_TakesOneHitAMoveUntilItBreaks()
	{
		// Marks level 5's tutorial as seen so the level starts without it.
		PlayerPrefs.SetInt("Tutorial5", 1);
		Play(5);
		Apple apple = (Apple)At(3, 5).block;
		Assert.Equal(1, apple.level);
		// Once 2,3 moves to 2,4, row 4 from x 1 to 3 lines up in colour 0; its cell 3,4 is next to
		// the apple at 3,5.
		Paint((1, 4, 0), (3, 4, 0), (2, 3, 0));
		Swap(2, 3, 2, 4);
		Assert.Equal(0, apple.level);
		Assert.Same(apple, At(3, 5).block);

		Paint((1, 4, 0), (3, 4, 0), (2, 3, 0));
		int moves = Session.movesCount;
		Swap(2, 3, 2, 4);
		Assert.False(At(3, 5).block);
		// The break spends the move and adds the apple's moves; for example, from 11 with an
		// addpoint of 3, the count becomes 11 - 1 + 3 = 13.
		Assert.Equal(moves - 1 + apple.addpoint, Session.movesCount);
		// The apple's cell is freed, so chips must fall in to fill it.
		Assert.True(Host.RunUntil(NoHole, 3f));
	}

	// The opponent of a duel answers each move with Ted's hand, spreading its own jam.
	[Fact]
	public void Duel_OpponentPlaysAMoveWithTedsHand()
	{
		Play(25);
		Paint((0, 0, 1), (1, 0, 1), (2, 1, 1));
		int swaps = Session.swapEvent;
		Swap(2, 1, 2, 0);
		Assert.Equal("Jam A", Jam.GetType(At(0, 0)));
		// Two swap events are expected, the player's move and the opponent's answer, and then the
		// turn comes back to the player.
		Assert.True(Host.RunUntil(() => Session.swapEvent == swaps + 2 && Session.CanIWait() && DuelTargetPanel.playerTurn, 5f));
		Assert.Contains(Slot.all.Values, s => Jam.GetType(s) == "Jam B");
	}
}
