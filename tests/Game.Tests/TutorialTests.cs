/*
 * Plays the tutorial stages that a level's session starts, by watching which object holds the
 * stage's pending action and doing what it waits for. RunStage loops: it waits until the session
 * has its finish or some TutorialEventObject holds an action. Act then makes the drag, button
 * click or booster tap that the action needs and waits for the action to clear. After a stage, the
 * tests check that input comes back to every slot, the pause button and the six booster buttons.
 * They also check that the level's Tutorial key is saved only when the level ends.
 */
using System;
using System.Linq;
using AutoLocalization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The tutorials that the session starts on their levels.
/// </summary>
public class TutorialTests : GameTest
{
	/// <summary>
	/// Booster buttons are this path with 1 to 6 appended.
	/// </summary>
	const string GRID = "UI/Field/Portrait/BottomBar/BoosterPanel/BoosterGrid/MUBooster";

	public TutorialTests()
	{
		// Today's login bonus is taken, so no page comes up over the Field page.
		PlayerPrefs.SetInt("START_REWARD_171020", 1);
		DateTimeAssistant.SaveDateTime("LOGIN_TIME", DateTime.Now);
	}

	static SessionAssistant Session { get { return SessionAssistant.main; } }
	static Slot At(int x, int y) { return Slot.GetSlot(new int2(x, y)); }
	/// <summary>
	/// A slot takes input while its collider is on; the stage turns the other slots' colliders off.
	/// </summary>
	static bool Open(Slot s) { return s.GetComponent<BoxCollider2D>().enabled; }

	static TutorialEvent Stage()
	{
		// Returns null when no stage is running.
		return UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().OfType<TutorialEvent>().FirstOrDefault();
	}

	/// <summary>The session, booster button or booster that holds the stage's action, if any.</summary>
	static TutorialEventObject Awaited()
	{
		return UnityEngine.Object.FindObjectsOfType<TutorialEventObject>().FirstOrDefault(o => o.m_TutorialAction != null);
	}

	void Play(int level)
	{
		StartGame();
		Host.Run(1f);
		Level.LoadLevel(level);
	}

	static void Drag(Slot from, Slot to)
	{
		Host.Drag(from.transform.position, to.transform.position);
	}

	static void Drag(SessionAssistant.Move move)
	{
		Drag(At(move.from.x, move.from.y), At(move.to.x, move.to.y));
	}

	/// <summary>A move the finger shows: from an opened slot, the way of its last trigger, making a match.</summary>
	static SessionAssistant.Move FingerMove()
	{
		Animator finger = ((MonoBehaviour)Stage()).transform.Find("Finger").GetComponent<Animator>();
		int2 step = new int2(0, 0);
		// The finger's last trigger gives the direction; any other trigger leaves the step at (0,
		// 0).
		switch (finger.Triggers.Last())
		{
		case "Left": step = new int2(-1, 0); break;
		case "Up": step = new int2(0, 1); break;
		case "Down": step = new int2(0, -1); break;
		}
		var moves = Session.FindMoves();
		// Among the open slots, the first move with that step that FindMoves also finds, in either
		// direction, is the one taken; First throws when none matches.
		return Slot.all.Values.Where(Open)
			.Select(s => new SessionAssistant.Move { from = s.coord, to = s.coord + step })
			.First(m => moves.Any(n => (n.from == m.from && n.to == m.to) || (n.from == m.to && n.to == m.from)));
	}

	/// <summary>Makes each move and booster use that the stage shows, until the stage hands the session its finish.</summary>
	static void RunStage()
	{
		// Eight actions is the limit. A stage that needs more, or that waits 30 seconds with
		// nothing pending, fails.
		for (int step = 0; step < 8; step++)
		{
			Assert.True(Host.RunUntil(() => Session.m_TutorialFinish != null || Awaited() != null, 30f));
			if (Session.m_TutorialFinish != null)
				return;
			Act(Awaited());
		}
		Assert.Fail("The stage did not end.");
	}

	static void Act(TutorialEventObject awaited)
	{
		// A session action waits for the board to settle and drags the finger's move, and a
		// booster button is clicked. Any other holder waits on a slot, so the test waits for
		// m_IsSalmonWait and taps the one open slot.
		if (awaited is SessionAssistant)
		{
			Assert.True(Host.RunUntil(Session.CanIWait, 10f));
			Drag(FingerMove());
		}
		else if (awaited is BoosterButton)
		{
			Assert.True(Host.Click(awaited.gameObject));
		}
		else
		{
			Assert.True(Host.RunUntil(() => Session.m_IsSalmonWait, 10f));
			Host.Tap(Slot.all.Values.Single(Open).transform.position);
		}
		// The action clearing confirms the step was taken before the next wait.
		Assert.True(Host.RunUntil(() => awaited.m_TutorialAction == null, 10f));
	}

	static void AssertInputBack()
	{
		Assert.All(Slot.all.Values, s => Assert.True(Open(s)));
		Button pause = Host.Find("UI/Field/Portrait/StopButton/PauseButton").GetComponent<Button>();
		Assert.True(pause.enabled);
		// The pause button may need a moment to become interactable again.
		Assert.True(Host.RunUntil(pause.IsInteractable, 1f));
		for (int i = 1; i <= 6; i++)
			Assert.True(Host.Find(GRID + i).GetComponent<Button>().enabled);
	}

	[Fact]
	public void Level1_OpensOnlyItsSlots_ThenSavesItsKeyAndRunsOnce()
	{
		Play(1);
		Assert.True(Host.RunUntil(() => Session.m_TutorialAction != null, 10f));
		Assert.True(Session.m_IsTutorialed);
		Text text = ((MonoBehaviour)Stage()).GetComponentInChildren<Text>();
		// Only three slots are open on level 1's first step.
		Assert.Equal(new[] { "Slot_3x2", "Slot_3x4", "Slot_4x3" }, Slot.all.Values.Where(Open).Select(s => s.name).OrderBy(n => n));
		Assert.True(Host.RunUntil(Session.CanIWait, 10f));

		// A drag and its reverse each spend a move, 15 then 14, and the second one moves the
		// stage's text on to its third message.
		Drag(At(3, 3), At(4, 3));
		Host.Run(1f);
		Assert.Equal(15, Session.movesCount);
		Drag(At(4, 3), At(3, 3));
		Host.Run(1f);
		Assert.Equal(14, Session.movesCount);
		Assert.Equal(LocalizationData.Entity.GetLocalizedText(LocalizedTextKey.PZ_TutorialLevel1_Mes3), text.text);

		RunStage();
		Assert.Equal(13, Session.movesCount);
		AssertInputBack();
		// The key stays 0 while the level is still being played.
		Assert.Equal(0, PlayerPrefs.GetInt("Tutorial1"));

		// Plays the first move found until the session ends, which saves the key and removes the
		// stage.
		while (Session.isPlaying)
		{
			Assert.True(Host.RunUntil(() => Session.CanIWait() || !Session.isPlaying, 10f));
			if (Session.isPlaying)
			{
				Drag(Session.FindMoves()[0]);
			}
		}
		Assert.Equal(1, PlayerPrefs.GetInt("Tutorial1"));
		Host.Step();
		Assert.Null(Stage());

		// A replay of a finished tutorial level starts no stage and leaves every slot open.
		Level.LoadLevel(1);
		Host.Run(1f);
		Assert.Null(Stage());
		Assert.False(Session.m_IsTutorialed);
		Assert.All(Slot.all.Values, s => Assert.True(Open(s)));
	}

	[Theory]
	[InlineData(1, 2)]
	[InlineData(2, 3)]
	[InlineData(4, 1)]
	[InlineData(5, 1)]
	[InlineData(8, 0)]
	[InlineData(10, 1)]
	[InlineData(11, 0)]
	[InlineData(13, 1)]
	[InlineData(19, 1)]
	[InlineData(21, 0)]
	[InlineData(31, 0)]
	[InlineData(41, 0)]
	[InlineData(51, 0)]
	[InlineData(61, 0)]
	public void Stage_RunsToItsEndOnItsLevel(int level, int moves)
	{
		Play(level);
		Host.Step(3);
		// The stage found must belong to this level.
		Assert.Equal(level, Stage().GetLevel());

		RunStage();
		// moves is how many of the level's moveCount the stage spends.
		Assert.Equal(LevelProfile.main.moveCount - moves, Session.movesCount);
		AssertInputBack();

		// Zeroing both moves and time ends the session, which saves the level's Tutorial key.
		Session.movesCount = 0;
		Session.timeLeft = 0f;
		Assert.True(Host.RunUntil(() => !Session.isPlaying, 20f));
		Assert.Equal(1, PlayerPrefs.GetInt("Tutorial" + level));
	}

	// Another move from an opened slot: the lifted chip that the move leaves in its slot goes back
	// under the mask, stops flashing and loses its wave.
	[Theory]
	[InlineData(5, 2, 4, 2, 5, 4, 4)]
	[InlineData(13, 1, 3, 1, 4, 3, 3)]
	[InlineData(19, 4, 3, 4, 4, 5, 2)]
	public void Stage_AfterTheMove_PutsItsChipsBack(int level, int x, int y, int toX, int toY, int keptX, int keptY)
	{
		Play(level);
		Assert.True(Host.RunUntil(() => Session.m_TutorialAction != null && Session.CanIWait(), 30f));
		// The chip in the kept slot is taken before the drag, because the move leaves it in place.
		Chip kept = At(keptX, keptY).chip;
		Drag(At(x, y), At(toX, toY));
		Assert.True(Host.RunUntil(() => Session.m_TutorialAction == null, 10f));
		RunStage();
		// The chip must still exist and be back on the Chips layer, fully opaque and without its
		// wave.
		Assert.True(kept);
		Assert.Equal("Chips", kept.GetComponent<SpriteRenderer>().sortingLayerName);
		Assert.Equal(1f, kept.GetComponent<SpriteRenderer>().color.a);
		Assert.Null(kept.transform.Find("TutorialWave"));
	}
}
