/*
 * Others' records are saved through NCMB into the test's backend folder, and RANKING and EVENT are
 * separate classes. Each record holds a UUID, a name and a score field named after the class, such
 * as RANKINGSCORE. EventFile writes the version and event files that set the event as open, ended
 * or closed. Open starts the game and shows LevelList, and on that start the player gets their own
 * record in both classes under the UUID kept in PLAYER_UUID.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using NCMB;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Share = SocialConnector.SocialConnector;

/// <summary>
/// The ranking, the event board and the player's name, the debug commands and the share, against
/// records in the backend folder.
/// </summary>
public class RankingTests : GameTest
{
	static bool Shown(string page) { return Host.Find("UI/" + page).activeSelf; }

	static string Text(string path) { return Host.Find(path).GetComponent<Text>().text; }

	static void Click(string path) { Host.Click(Host.Find(path)); Host.Step(); }

	static string Uuid { get { return PlayerPrefs.GetString("PLAYER_UUID"); } }

	/// <summary>Another player's record in a ranking class.</summary>
	static void Record(string rank, string name, int score)
	{
		NCMBObject o = new NCMBObject(rank);
		o["UUID"] = name + "-id";
		o["USER_NAME"] = name;
		o[rank + "SCORE"] = score;
		o.SaveAsync();
	}

	static List<NCMBObject> Records(string rank, string uuid)
	{
		List<NCMBObject> found = null;
		// Records returns found right after FindAsync, so it holds the list only if the callback
		// ran before FindAsync returned, and null otherwise.
		new NCMBQuery<NCMBObject>(rank).WhereEqualTo("UUID", uuid).FindAsync((list, e) => found = list);
		return found;
	}

	static int Stored(string rank) { return Convert.ToInt32(Records(rank, Uuid)[0][rank + "SCORE"]); }

	void EventFile(string text)
	{
		File.WriteAllText(Path.Combine(backendPath, "ONKP_version.txt"), "1.0");
		File.WriteAllText(Path.Combine(backendPath, "ONKP_event.txt"), text);
	}

	void Open()
	{
		StartGame();
		Host.Run(1.5f);
		UIAssistant.main.ShowPage("LevelList");
		Host.Step(2);
	}

	// Ranking
	[Fact]
	public void Ranking_AsksTheNameThenShowsRankNeighboursTopAndPages()
	{
		// Twelve others score 10 to 120. The player's 55 ranks 8th, below seven higher scores, in
		// Row3, with P8's 80 three rows above in Row0. Up moves to P12 at the top, Down to P7, and
		// Top shows rank 1 at 120.
		for (int i = 1; i <= 12; i++) Record("RANKING", "P" + i, i * 10);
		Open();
		Assert.Single(Records("RANKING", Uuid));
		Assert.Single(Records("EVENT", Uuid));
		ProfileAssistant.main.local_profile.clear_level = 55;

		Click("UI/LevelList/RankingButton");
		Assert.True(Shown("Name"));
		Host.TypedText = "Mike";
		Click("UI/Name/Input");
		Click("UI/Name/OK");
		Assert.True(Shown("Ranking"));
		Assert.Equal("レベルランキング", Text("UI/Ranking/Title"));
		Assert.Equal("上位ランキングへ", Text("UI/Ranking/Top/Text"));
		Assert.Equal(55, Stored("RANKING"));
		Assert.Equal("第8位 [55]", Text("UI/Ranking/Row3/Score"));
		Assert.Equal("Mike", Text("UI/Ranking/Row3/Name"));
		Assert.Equal("P8", Text("UI/Ranking/Row0/Name"));

		Click("UI/Ranking/Up");
		Assert.Equal("P12", Text("UI/Ranking/Row0/Name"));
		Click("UI/Ranking/Down");
		Assert.Equal("P7", Text("UI/Ranking/Row0/Name"));
		Click("UI/Ranking/Top");
		Assert.Equal("第1位 [120]", Text("UI/Ranking/Row0/Score"));
	}

	// The event file's three cases
	[Theory]
	[InlineData("Open", "EBoard", 1)]
	[InlineData("End", "MessageWindow", 2)]
	[InlineData("Closed", "NotOpen", 0)]
	public void Event_OpenTakesScoresEndShowsTheBoardAndPrizeElseClosed(string file, string page, int aggregate)
	{
		// Ann's 60 puts the player's 35 in 2nd place only while the event is open. An open event
		// stores the 35 and adds later counts (35 + 5 = 40). An ended one stores nothing, shows
		// the board with 0p and saves Event01Get. In the open case the 25p shown equals Ann's 60
		// minus 35.
		EventFile(file);
		PlayerPrefs.SetString("PLAYER_NAME", "Mike");
		PlayerPrefs.SetInt("Event01", 35);
		Record("EVENT", "Ann", 60);
		Open();
		Assert.Equal(file == "Open" ? "2位" : "", Text("UI/LevelList/Event/Button/Rank"));

		Click("UI/LevelList/Event/Button");
		Assert.True(Shown(page));
		Assert.Equal(aggregate, RankingAssistant.main.m_IsEventAggregate);
		Assert.Equal(file == "Open" ? 35 : 0, Stored("EVENT"));
		UserAssistant.main.AddEventCount(5);
		Assert.Equal(file == "Open" ? 40 : 35, UserAssistant.main.GetEventCount());
		if (file != "Closed")
		{
			Assert.Equal("2位", Text("UI/EBoard/Player/Rank"));
			Assert.Equal(file == "Open" ? "25p" : "0p", Text("UI/EBoard/Player/Point"));
		}
		Assert.Equal(file == "End", PlayerPrefs.HasKey("Event01Get"));
	}

	[Fact]
	public void Event_OpensOnACommaDecimalLocale()
	{
		CultureInfo culture = CultureInfo.CurrentCulture;
		// The French culture writes decimals with a comma. The finally block restores the culture
		// because tests run one after another in the same process.
		CultureInfo.CurrentCulture = new CultureInfo("fr-FR");
		try
		{
			EventFile("Open");
			PlayerPrefs.SetString("PLAYER_NAME", "Mike");
			Open();
			Click("UI/LevelList/Event/Button");
			Assert.True(Shown("EBoard"));
		}
		finally
		{
			CultureInfo.CurrentCulture = culture;
		}
	}

	[Fact]
	public void Event_ScoreOutsideAnOpenEventIsDroppedButReportedSent()
	{
		EventFile("End");
		Open();
		// With the event ended, the score of 50 is not stored, yet m_IsRankingSend still turns
		// true.
		RankingAssistant.main.EventLoad();
		RankingAssistant.main.m_IsRankingSend = false;
		RankingAssistant.main.SendRankingScore("EVENT", "EVENT", 50);
		Assert.True(RankingAssistant.main.m_IsRankingSend);
		Assert.Equal(0, Stored("EVENT"));
	}

	[Fact]
	public void BackendUnreachable_PagesSaySoAndTheGameGoesOn()
	{
		// Without the backend folder, a 32-character UUID is still made. Ranking rows keep their
		// loading text after six seconds, and the event button leads to NotOpen.
		Directory.Delete(backendPath);
		PlayerPrefs.SetString("PLAYER_NAME", "Mike");
		Open();
		Assert.Equal(32, Uuid.Length);
		Click("UI/LevelList/RankingButton");
		Host.Run(6);
		Assert.True(Shown("Ranking"));
		Assert.Equal("読み込み中…", Text("UI/Ranking/Row0/Name"));
		Click("UI/Ranking/Close");
		Click("UI/LevelList/Event/Button");
		Assert.True(Shown("NotOpen"));
	}

	[Fact]
	public void Rank_IsOneMoreThanTheCountOfHigherScores()
	{
		// A tie does not count as higher: 800 is rank 2 behind the single 900, and 799 is rank 4
		// behind three scores.
		Record("RANKING", "A", 900);
		Record("RANKING", "B", 800);
		Record("RANKING", "C", 800);
		Open();
		RankingAssistant.main.fetchRank("RANKING", 800);
		Assert.Equal(2, RankingAssistant.main.currentRank);
		RankingAssistant.main.fetchRank("RANKING", 799);
		Assert.Equal(4, RankingAssistant.main.currentRank);
	}

	[Fact]
	public void Neighbours_AreThreeAboveToThreeBelowAChosenRank()
	{
		// Fifteen scores run 10 to 150, so rank 10 holds 60. The neighbours are ranks 7 to 13,
		// which is 90 down to 30.
		for (int i = 1; i <= 15; i++) Record("RANKING", "P" + i, i * 10);
		Open();
		RankingAssistant.main.fetchNeighbors("RANKING", 10);
		Assert.Equal(new[] { 90, 80, 70, 60, 50, 40, 30 }, RankingAssistant.main.neighbors.Select(s => s.score));
	}

	[Fact]
	public void Ranking_FirstRowIsRankOneAtScoreZero()
	{
		PlayerPrefs.SetString("PLAYER_NAME", "Mike");
		Open();
		Click("UI/LevelList/RankingButton");
		// With no other records the player's score of 0 is in first place.
		Assert.Equal("第1位 [0]", Text("UI/Ranking/Row0/Score"));
	}

	[Fact]
	public void Uuid_IsMadeOnceAndKept()
	{
		// A scene reload keeps the same UUID, and the backend still holds one record for it.
		Open();
		string uuid = Uuid;
		Host.LoadScene("Game");
		Host.Step(2);
		Assert.Equal(uuid, Uuid);
		Assert.Single(Records("RANKING", uuid));
	}

	// Debug commands
	[Fact]
	public void Debug_CommandsChangeTheProfileColoursAndLogTheRank()
	{
		Record("RANKING", "A", 900);
		Open();
		// The three debug buttons save 100 seed, 10 crowns and clear level 1880. AnimColor sets
		// the flag that makes a DebugPuzzleColor tint its sprite after one frame, here for chara
		// number 2.
		Click("UI/Debug/DebugPon");
		Click("UI/Debug/DebugAddCrown");
		Click("UI/Debug/DebugUnlockAll");
		UserProfile saved = UserProfileUtils.ReadProfileFromDevice();
		Assert.Equal(100, saved["seed"]);
		Assert.Equal(10, saved["crown"]);
		Assert.Equal(1880, saved.clear_level);

		Click("UI/Debug/AnimColor");
		Assert.True(ProfileAssistant.main.m_IsAnimColor);
		GameObject chip = new GameObject("Chip");
		chip.AddComponent<SpriteRenderer>();
		Host.SetField(chip.AddComponent<DebugPuzzleColor>(), "m_CharaNumber", 2);
		Host.Step();
		Assert.Equal(new Color(0.38039216f, 0.60784316f, 0.7176471f), chip.GetComponent<SpriteRenderer>().color);

		// RightShift logs the player's rank, 2 behind A's 900. Close removes the debug object, so
		// Find returns null. The 2 logged in the later lookup counts A's record and the player's.
		Host.Key(KeyCode.RightShift);
		Assert.Contains("私のランクは : 2", string.Join("\n", Host.Logs));
		Click("UI/Debug/Close");
		Assert.Null(Host.Find("UI/Debug"));

		// Not in the ranking: the lookup ends when the pages run out and logs the count read.
		Host.Logs.Clear();
		UserAssistant.main.SetUUID("nobody");
		Host.Key(KeyCode.RightShift);
		Assert.Contains("2人", string.Join("\n", Host.Logs));
	}

	[Fact]
	public void Debug_AnimColorTintsTheBoardsChips()
	{
		Open();
		Click("UI/Debug/AnimColor");
		Level.LoadLevel(1);
		Host.Run(1f);
		// A chip with id 2 on a loaded board takes the same tint as chara number 2 above.
		Chip chip = Slot.all.Values.Select(s => s.chip).First(c => c && c.id == 2);
		Assert.Equal(new Color(0.38039216f, 0.60784316f, 0.7176471f), chip.GetComponent<SpriteRenderer>().color);
	}

	// SNS share
	[Fact]
	public void Share_ReachesTheShareSheetWithTextUrlAndCapture()
	{
		Open();
		// The Kitou text ends with the prayer word and carries the store link. The Amida text is
		// passed as given, with a capture file written after 1.2 seconds. ScreenCapture leaves the
		// time scale back at 1.
		SNSAssistant.main.KitouShare();
		Assert.EndsWith("祈祷", Share.LastText);
		Assert.StartsWith("https://play.google.com/store/apps/details?id=", Share.LastUrl);
		SNSAssistant.main.AmidaShare("Lucky");
		Host.Run(1.2f);
		Assert.Equal("Lucky", Share.LastText);
		Assert.True(File.Exists(Share.LastImagePath));
		SNSAssistant.main.ScreenCapture();
		Host.Run(1.5f);
		Assert.Equal(1f, Time.timeScale);

		// With no network, sharing opens PingCheck and never reaches the share sheet, so LastText
		// stays null.
		Host.Reachability = NetworkReachability.NotReachable;
		Share.LastText = null;
		SNSAssistant.main.KitouShare();
		Assert.True(Shown("PingCheck"));
		Assert.Null(Share.LastText);
	}
}
