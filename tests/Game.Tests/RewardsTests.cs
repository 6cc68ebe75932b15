/*
 * Drives the Game scene through its reward features: the fortune draw, the crown and ad roulette,
 * lives, the start, time and prayer bonuses, the bonus stage companion and the seed lottery. Start
 * writes a profile and the day's keys before StartGame, so the scene reads them, and then opens
 * LevelList. Each test then clicks through pages with Click, which steps a frame so that results
 * land before the asserts. Rewards that go to the message box are checked through Records. The
 * lottery's roll bounds are checked through Call, which reaches a method by reflection.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The fortune draw, the rewards, the companions and their rules.
/// </summary>
public class RewardsTests : GameTest
{
	static UserProfile Profile { get { return ProfileAssistant.main.local_profile; } }
	static bool Shown(string page) { return Host.Find("UI/" + page).activeSelf; }
	static string Text(string path) { return Host.Find(path).GetComponent<Text>().text; }
	/// <summary>
	/// Returns whether Host took the click, so a test can assert that a disabled button refuses it.
	/// The extra Step lets the click's effects show before the next check.
	/// </summary>
	static bool Click(string path) { bool took = Host.Click(Host.Find(path)); Host.Step(); return took; }

	static object Call(object target, string method, params object[] args)
	{
		// Looks the method up by name among public and non-public instance methods and invokes it;
		// the result comes back as object.
		return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
	}

	/// <summary>The message box: "count,type" a message.</summary>
	static string[] Records()
	{
		// Records are split at ';' with empty entries dropped, and each loses everything up to and
		// including its first comma, so "x,10,1" reads "10,1". A record with no comma stays whole,
		// because IndexOf gives -1 and the cut then starts at 0.
		return PlayerPrefs.GetString("MESSAGE_SAVE", "").Split(';', StringSplitOptions.RemoveEmptyEntries)
			.Select(r => r.Substring(r.IndexOf(',') + 1)).ToArray();
	}

	/// <summary>The Game scene on LevelList, on a day whose login bonus and ad views are already taken.</summary>
	void Start(Action<UserProfile> profile = null)
	{
		DateTimeAssistant.SaveDateTime("LOGIN_TIME", DateTime.Now);
		PlayerPrefs.SetInt("MOVIE_RECOVERY", 3);
		UserProfile saved = new UserProfile();
		// The callback changes the profile, the profile is written to the device, and only then
		// does the scene start, so the game loads this profile and not a default one.
		profile?.Invoke(saved);
		UserProfileUtils.WriteProfileOnDevice(saved);
		StartGame();
		// One second lets the scene settle before LevelList is forced over whatever page it opened
		// on.
		Host.Run(1f);
		UIAssistant.main.ShowPage("LevelList");
		Host.Step();
	}

	[Fact]
	public void Fortune_DrawnOnce_ShowsTheRowOfTheGoalAndTheColumnOfThePick()
	{
		Start();
		Click("UI/LevelList/FortuneButton");
		Assert.True(Shown("FortunePrompt"));
		Click("UI/FortunePrompt/Yes");
		Assert.True(Host.RunUntil(() => Shown("Fortune"), 2f));
		Click("UI/Fortune/Controller/Right");
		Click("UI/Fortune/Controller/Start");
		Assert.True(Host.RunUntil(() => Shown("AmidaResult"), 40f));

		// The picked Otter+1 = Turtle reads the Otter column of the table of its goal's rank.
		AmidaCharacter picked = Host.Find("Amida").GetComponentsInChildren<AmidaCharacter>(true).First(w => w.transform.Find("AmidaPick(Clone)"));
		// The picked character is the one that holds an AmidaPick clone; a Unity object reads as
		// true when it exists. Its goal is the goal whose x is nearest to where it stopped, and
		// that goal's number must match the one the character reports.
		AmidaGool goal = Host.Find("Amida/Goals").GetComponentsInChildren<AmidaGool>(true).OrderBy(g => Mathf.Abs(g.transform.position.x - picked.transform.position.x)).First();
		Assert.Equal(goal.GetNumber(), picked.GetGollNumber());
		// The goal number cast to FortuneType names the rank whose line the comment text comes
		// from.
		string rank = ((FortuneType)picked.GetGollNumber()).ToString();
		Assert.Matches("^Otter item [1-5]$", Text("UI/AmidaResult/Item"));
		Assert.Matches("^" + rank + " fortune [1-5]$", Text("UI/AmidaResult/Comment"));
		// Goal 0 plays VoiceSuperLucky, goal 5 plays VoiceBat, and every other goal plays
		// VoiceLittleLucky.
		Assert.Equal(AudioAssistant.main.last_shot, picked.GetGollNumber() == 0 ? "VoiceSuperLucky" : picked.GetGollNumber() == 5 ? "VoiceBat" : "VoiceLittleLucky");

		Click("UI/AmidaResult/Share");
		Host.Run(1.5f);
		Assert.Contains(Text("UI/AmidaResult/Day"), SocialConnector.SocialConnector.LastText);
		Assert.Contains(Text("UI/AmidaResult/Item"), SocialConnector.SocialConnector.LastText);
		// After the share, one pause and resume cycle leaves "1,1" as the newest message record.
		Host.Pause(true);
		Host.Pause(false);
		Assert.Equal("1,1", Records().Last());

		Click("UI/MessageWindow/Close");
		Click("UI/AmidaResult/Close");
		// Once the fortune is drawn, the fortune button refuses clicks and EnterFortunePrompt does
		// not leave LevelList, so a day allows one draw.
		Assert.False(Click("UI/LevelList/FortuneButton"));
		FortuneAssistant.main.EnterFortunePrompt();
		Assert.True(Shown("LevelList"));
	}

	[Theory]
	[InlineData(0, "LevelList")]
	[InlineData(1, "FortunePrompt")]
	public void Fortune_OneDrawADay(int daysAgo, string page)
	{
		Start();
		// FORTUNE_KEY holds the date of the last draw. Today (daysAgo 0) keeps LevelList, and
		// yesterday (1) opens the prompt again.
		DateTimeAssistant.SaveDateTime("FORTUNE_KEY", DateTime.Now.AddDays(-daysAgo));
		FortuneAssistant.main.EnterFortunePrompt();
		Assert.True(Shown(page));
	}

	[Theory]
	[InlineData(Sito.Otter, FortuneType.first, 0, "Hamster item 1", "Monday", "first fortune 1")]
	[InlineData(Sito.Turtle, FortuneType.second, 4, "Otter item 5", "Friday", "second fortune 5")]
	[InlineData(Sito.Rabbit, FortuneType.third, 1, "Turtle item 2", "Tuesday", "third fortune 2")]
	[InlineData(Sito.Axolotl, FortuneType.forth, 2, "Rabbit item 3", "Wednesday", "forth fortune 3")]
	[InlineData(Sito.Hammster, FortuneType.fifth, 3, "Axolotl item 4", "Thursday", "fifth fortune 4")]
	[InlineData(Sito.Sloth, FortuneType.sixth, 0, "Sloth item 1", "Monday", "sixth fortune 1")]
	public void Fortune_SitoPicksTheColumnAndPatternTheRow(Sito sito, FortuneType type, int pattern, string item, string day, string comment)
	{
		Start();
		// LoadFortuneCSV fills the result page at once: the companion picks the item column, the
		// pattern picks the row and the day, and the type names the fortune line. For example,
		// Turtle with pattern 4 gives "Otter item 5", "Friday" and "second fortune 5".
		FortuneAssistant.main.LoadFortuneCSV(sito, type, pattern);
		Host.Step();
		Assert.Equal(new[] { item, day, comment }, new[] { Text("UI/AmidaResult/Item"), Text("UI/AmidaResult/Day"), Text("UI/AmidaResult/Comment") });
		// Loading a result also disables the fortune button.
		Assert.False(FortuneAssistant.main.m_FortuneButton.enabled);
	}

	[Fact]
	public void Roulette_SpunWithCrownsThenAnAd_GivesThePrizeItLandsOn()
	{
		// Five crowns pay for one crown spin, and the ad key allows one ad spin.
		Start(p => p["crown"] = 5);
		PlayerPrefs.SetInt("MOVIE_ROULETTE", 1);
		Click("UI/LevelList/RouletteButton");
		foreach (string button in new[] { "UI/Roulette/Crown", "UI/Roulette/Movie" })
		{
			// Seeds, crowns and lives are recorded before each spin, so the test can add the
			// landed prize and compare.
			int[] before = { Profile["seed"], Profile["crown"], Profile["life"] };
			Assert.True(Click(button));
			Host.Run(5f);
			// The segment under the pointer comes from the wheel's z angle in 60-degree steps. z =
			// 300 gives (360 - 300) / 60 = 1, the crown +1 segment, and z = 0 gives segment 0,
			// seed +100. Rounding near 360 can give 6, which the final % 6 wraps back to 0.
			int segment = (int)Math.Round((360f - Host.Find("UI/Roulette/Wheel").transform.localEulerAngles.z) % 360f / 60f) % 6;
			string[] items = { "seed", "crown", "seed", "life", "seed", "crown" };
			int[] amounts = { 100, 1, 300, 1, 500, 3 };
			// The crown spin's cost of 5 is added back, so both spins compare the same way.
			int[] after = { Profile["seed"], Profile["crown"] + (button.EndsWith("Crown") ? 5 : 0), Profile["life"] };
			int index = Array.IndexOf(new[] { "seed", "crown", "life" }, items[segment]);
			before[index] += amounts[segment];
			Assert.Equal(before, after);
			Assert.True(Shown("MessageWindow"));
			UIAssistant.main.ShowPage("Roulette");
		}
		// The single ad spin is used up: the key drops to 0 and the ad button refuses clicks. With
		// 4 crowns the crown button still takes the click but opens NotCrown.
		Assert.Equal(0, PlayerPrefs.GetInt("MOVIE_ROULETTE"));
		Assert.False(Click("UI/Roulette/Movie"));
		ProfileAssistant.main.local_profile["crown"] = 4;
		Assert.True(Click("UI/Roulette/Crown"));
		Assert.True(Shown("NotCrown"));
	}

	/// <summary>Level 3 from its map button: false when it does not start, else lost with its moves used up.</summary>
	static bool PlayAndLose()
	{
		Click("Map/LevelMap1/MapLocation1/Level3");
		if (!Shown("Field"))
			return false;
		// Setting the moves to zero makes the session end as a loss, which shows the YouLose page.
		SessionAssistant.main.movesCount = 0;
		Assert.True(Host.RunUntil(() => Shown("YouLose"), 5f));
		Click("UI/YouLose/Back");
		return true;
	}

	[Fact]
	public void Life_SpentByLostLevels_ComesBackByAnAdOrTenCrowns()
	{
		// The ad key is set before Start so that one ad view for lives is on offer; level 3 makes
		// the map button playable, and 10 crowns pay for one refill.
		PlayerPrefs.SetInt("MOVIE_LIFE", 1);
		Start(p => { p.current_level = 3; p["crown"] = 10; });
		// Each loss saves one life fewer: 4 after the first loss and 0 after the fifth.
		for (int lives = 4; lives >= 0; lives--)
		{
			Assert.True(PlayAndLose());
			Assert.Equal(lives, UserProfileUtils.ReadProfileFromDevice()["life"]);
		}
		// With no lives the level does not start and NotEnoughLifes opens. Its ad count goes from
		// 1 to 0 after one view, which gives one more play.
		Assert.False(PlayAndLose());
		Assert.True(Shown("NotEnoughLifes"));
		Assert.Equal("1", Text("UI/NotEnoughLifes/Movie/Count"));
		Assert.True(Click("UI/NotEnoughLifes/Movie"));
		Assert.Equal("0", Text("UI/NotEnoughLifes/Movie/Count"));
		Assert.False(Click("UI/NotEnoughLifes/Movie"));
		Click("UI/NotEnoughLifes/Close");
		Assert.True(PlayAndLose());

		// Ten crowns buy one life, taking crowns from 10 to 0 and lives from 0 to 1. After that
		// life is lost, the HUD life button reopens the page, and the crown button with 0 crowns
		// leads to NotCrown.
		Assert.False(PlayAndLose());
		Click("UI/NotEnoughLifes/Crown");
		Assert.Equal(new[] { 0, 1 }, new[] { Profile["crown"], Profile["life"] });
		Click("UI/NotEnoughLifes/Close");
		Assert.True(PlayAndLose());
		Click("UI/HUD/LifeButton");
		Click("UI/NotEnoughLifes/Crown");
		Assert.True(Shown("NotCrown"));
	}

	[Fact]
	public void Bonuses_StartTimeAndPrayer_GoIntoTheMessageBox()
	{
		Start();
		// The first start leaves exactly one message record, "10,1".
		Assert.Equal(new[] { "10,1" }, Records());
		Assert.True(Host.Find("UI/LevelList/TimeBonus/Badge").activeSelf);
		Click("UI/LevelList/TimeBonus/Badge");
		Click("UI/RewardTreasure/Open");
		// The treasure can give any of four prizes, so the second record is checked against that
		// set only.
		Assert.Contains(Records()[1], new[] { "5,1", "1,1", "500,0", "250,0" });
		Assert.True(Shown("MessageWindow"));
		Click("UI/MessageWindow/Close");
		Assert.True(Shown("LevelList"));
		Assert.False(Host.Find("UI/LevelList/TimeBonus/Badge").activeSelf);

		Click("UI/LevelList/KitouButton");
		Click("UI/Kitou/Share");
		Assert.StartsWith("#", SocialConnector.SocialConnector.LastText);
		// Two pause and resume cycles after the prayer share add only one record, "1,1".
		for (int i = 0; i < 2; i++)
		{
			Host.Pause(true);
			Host.Pause(false);
		}
		Assert.Equal(3, Records().Length);
		Assert.Equal("1,1", Records()[2]);
	}

	[Fact]
	public void BonusStage_CompanionOnTheMap_GivesACrownAndPlaysTheCherryStage()
	{
		// With these values the companion shows on MapLocation1 and stays hidden on MapLocation2.
		PlayerPrefs.SetInt("REWARD_BONUS_STAGEKEY", -1);
		Start(p => p.unlock_stage = 1);
		Host.Run(1.5f);
		BonusSito sito = Host.Find("Map/LevelMap1/MapLocation1/BonusSito").GetComponent<BonusSito>();
		Assert.True(sito.GetComponent<SpriteRenderer>().enabled);
		Assert.False(Host.Find("Map/LevelMap1/MapLocation2/BonusSito").GetComponent<SpriteRenderer>().enabled);
		Host.Click(sito.gameObject);
		Assert.True(Shown("RewardBonusStage"));
		Click("UI/RewardBonusStage/Open");
		Assert.Equal("1,1", Records().Last());
		Assert.True(Shown("Field"));
		// Opening the reward adds a "1,1" record and starts the Field with bonus stage number -5.
		Assert.Equal(-5, RewardBonusStageAssistant.main.GetBonusStageNumber());
	}

	[Fact]
	public void Salmon_LotterySpendsSeedsAndAddsAnUnlockedCompanion()
	{
		// Clear level 10 makes a pool of two companions, and 1500 seeds pay for one 1000-seed draw
		// but not a second.
		Start(p => { p.clear_level = 10; p["seed"] = 1500; });
		Click("UI/LevelList/SalmonButton");
		Assert.True(Host.RunUntil(() => Shown("Salmon"), 2f));
		Assert.Equal("1", Text("UI/Salmon/Counter/Text"));
		Click("UI/Salmon/Lottery");
		Host.Run(1.5f);
		Assert.Equal(500, Profile["seed"]);
		// The drawn companion is 0 or 1, the only two the pool holds. Whichever salmon counter
		// became 1 marks the draw, and the reward object must show that companion's name.
		int drawn = Profile["salmon0"] == 1 ? 0 : 1;
		Assert.Equal(1, Profile["salmon" + drawn]);
		Assert.Equal(SalmonAssistant.main.SitoName((Sito)drawn), Text("Rewards/RewardObject/Name"));
		Click("UI/Salmon/Anim/Close");
		Click("UI/Salmon/Lottery");
		// The 500 seeds left are too few, so the second draw opens NotPoko.
		Assert.True(Shown("NotPoko"));

		UIAssistant.main.ShowPage("SalmonList");
		Assert.Equal("1", Text("UI/SalmonList/Sito" + drawn + "/Count"));
		Click("UI/SalmonList/Sito" + drawn);
		Assert.Equal(SalmonAssistant.main.SitoEffect((Sito)drawn), Text("UI/SalmonInfo/Detail"));
	}

	[Theory]
	[InlineData(1, 1)]
	[InlineData(10, 2)]
	[InlineData(50, 6)]
	public void Salmon_PoolFollowsClearLevel(int clearLevel, int count)
	{
		Start(p => { p.clear_level = clearLevel; p["seed"] = 8000; });
		UIAssistant.main.ShowPage("Salmon");
		Host.Step();
		// A fixed seed makes the eight draws repeat the same way, so the check that some draw
		// landed past companion 0 holds on every run.
		UnityEngine.Random.InitState(7);
		// 8000 seeds cover eight 1000-seed draws.
		for (int i = 0; i < 8; i++)
		{
			SalmonAssistant.main.Lottery();
			Host.Run(1.3f);
		}
		int[] owned = Enumerable.Range(0, 6).Select(i => Profile["salmon" + i]).ToArray();
		Assert.Equal(8, owned.Sum());
		// No companion past the pool's size may be drawn, and when the pool holds more than one,
		// at least one draw must land past companion 0.
		Assert.Equal(0, owned.Skip(count).Sum());
		Assert.Equal(count > 1, owned.Skip(1).Sum() > 0);
	}

	[Theory]
	[InlineData(0, 0)]
	[InlineData(29, 0)]
	[InlineData(30, 1)]
	[InlineData(54, 1)]
	[InlineData(55, 2)]
	[InlineData(99, 5)]
	[InlineData(100, 0)]
	public void Salmon_RollOnEachBound(int roll, int sito)
	{
		Start();
		// The roll is passed in by reflection. 0 to 29 gives companion 0, 30 to 54 gives 1, 55
		// starts companion 2, 99 gives 5, and 100, past the range, gives 0.
		Assert.Equal(sito, Call(SalmonAssistant.main, "SalmonSitoNumber", roll));
	}
}
