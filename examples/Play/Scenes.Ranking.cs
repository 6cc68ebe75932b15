using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>
	/// The online part: the player's UUID and name, the level ranking and the event board with the
	/// pages RankingAssistant shows, the share, and the debug menu.
	/// </summary>
	static partial void BuildRanking()
	{
		// UserAssistant first: its Start makes the UUID that RankingAssistant's Start files the records under.
		Add<UserAssistant>("Online");
		Add<RankingAssistant>("Online");
		Add<SNSAssistant>("Online");
		Add<DebugMyRanking>("Online");

		Btn("UI/LevelList/RankingButton", () => RankingAssistant.main.CallRankingEvent());
		CallName callName = Add<CallName>("UI/LevelList/NameButton");
		Btn("UI/LevelList/NameButton", callName.CallNameButton);
		Set(Add<EventIcon>("UI/LevelList/Event"), "m_EventIcon", Go("UI/LevelList/Event/Button"));
		Btn("UI/LevelList/Event/Button", () =>
		{
			RankingAssistant.main.EventLoad();
			RankingAssistant.main.CallEvent();
		});
		Set(Add<EventRankingIcon>("UI/LevelList/Event/Button/Rank"), "m_EventRanking", Label("UI/LevelList/Event/Button/Rank"));

		BuildRankingBoard();
		BuildEventBoard();
		BuildNamePage();
		Notice("Connecting", "Connecting to the server...");
		Notice("NotOpen", "The event is not open.");
		Notice("UpdateVersion", "Please update the game to join the event.");
		if (Host.Find("UI/PingCheck") == null)
		{
			Notice("PingCheck", "No network connection.");
		}
		Page("Room");
		Btn("UI/Room/Capture", () => SNSAssistant.main.ScreenCapture());
		BuildDebugMenu();
	}

	static void Rows(string page, Text[] scores, Text[] names)
	{
		for (int i = 0; i < scores.Length; i++)
		{
			scores[i] = Label(page + "/Row" + i + "/Score");
			names[i] = Label(page + "/Row" + i + "/Name");
		}
	}

	/// <summary>Five rows around the player; Up pages toward rank 1, Down away from it, Top shows the top rankers.</summary>
	static void BuildRankingBoard()
	{
		RankingBoard board = Page("Ranking").AddComponent<RankingBoard>();
		Rows("UI/Ranking", board.scoreText, board.nameText);
		for (int i = 0; i < board.scoreText.Length; i++)
		{
			int row = i;
			Btn("UI/Ranking/Row" + i, () => board.ChangeName(row));
		}
		board.m_SwitchRankingTitle = Label("UI/Ranking/Title");
		board.m_SwitchRankingName = Label("UI/Ranking/Top/Text");
		Btn("UI/Ranking/Top", () =>
		{
			RankingAssistant.main.fetchTopRankers("RANKING");
			board.SetTopRanker();
		});
		Btn("UI/Ranking/Up", board.NextViewRanking);
		Btn("UI/Ranking/Down", board.PreviosViewRanking);
		MapButton("UI/Ranking/Close");
	}

	/// <summary>The event board: the player's rank, points and trophy, five rows, and the switch to the top rankers.</summary>
	static void BuildEventBoard()
	{
		EventBoard board = Page("EBoard").AddComponent<EventBoard>();
		Rows("UI/EBoard", board.scoreText, board.nameText);
		board.m_PlayerRank = Label("UI/EBoard/Player/Rank");
		board.m_PlayerPoint = Label("UI/EBoard/Player/Point");
		board.m_PlayerName = Label("UI/EBoard/Player/Name");
		board.m_TorophyImage = Add<Image>("UI/EBoard/Player/Trophy");
		board.m_Torophy = new Sprite[] { Blank("Trophy0"), Blank("Trophy1"), Blank("Trophy2"), Blank("Trophy3") };
		board.m_TorophyNumber = new int[] { 0, 100, 300, 600 };
		Btn("UI/EBoard/Switch", () =>
		{
			RankingAssistant.main.fetchTopRankers("EVENT");
			board.DisplayRanking();
		});
		Btn("UI/EBoard/Up", board.NextViewRanking);
		Btn("UI/EBoard/Down", board.PreviosViewRanking);
		MapButton("UI/EBoard/Close");
	}

	/// <summary>The name: Input opens the keyboard (the host's typed text), OK goes on to the ranking.</summary>
	static void BuildNamePage()
	{
		NameChangeUI name = Page("Name").AddComponent<NameChangeUI>();
		Set(name, "m_text", Label("UI/Name/Input/Text"));
		Btn("UI/Name/Input", name.SelectName);
		Btn("UI/Name/OK", name.OpenRanking);
		Btn("UI/Name/Policy", () => UserAssistant.main.JumpPrivacyPolicy());
		MapButton("UI/Name/Close");
	}

	/// <summary>A page with a message and a Close back to the page before.</summary>
	static void Notice(string page, string message)
	{
		Page(page);
		Label("UI/" + page + "/Message", message);
		BackButton("UI/" + page + "/Close");
	}

	static Button MapButton(string path)
	{
		return Btn(path, () => UIAssistant.main.ShowPage("LevelList"));
	}

	/// <summary>The developer's menu: MapEffect's Debug* commands, the board colour toggles and Close.</summary>
	static void BuildDebugMenu()
	{
		MapEffect effect = UnityEngine.Object.FindObjectOfType<MapEffect>();
		foreach (string command in new string[] { "DebugSitoAdd", "DebugName", "DebugRanking", "DebugAddChoco", "DebugUnlock",
			"DebugPonMainasu", "DebugPon", "DebugCrown", "DebugUnlockAll", "DebugNextLevel", "DebugNextLevelLow",
			"DebugDayReset", "DebugAddSeed", "DebugAddCrown", "DebugItemReset", "DebugAnimeJapanReset" })
		{
			Btn("UI/Debug/" + command, (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), effect, command));
		}
		foreach (string type in new string[] { "Pastel", "Anim" })
		{
			Toggle toggle = Add<Toggle>("UI/Debug/" + type + "Color");
			DebugPuzzleColorControl control = Add<DebugPuzzleColorControl>("UI/Debug/" + type + "Color");
			Set(control, "m_type", type);
			toggle.onValueChanged.AddListener(on => control.IsChangeToggle());
		}
		DebugClose close = Add<DebugClose>("UI/Debug/Close");
		Set(close, "m_objects", new GameObject[] { Go("UI/Debug") });
		Btn("UI/Debug/Close", close.DeleateObjects);
	}
}
