/*
 * OpenMap writes a UserProfile with the current level, the cleared level and the unlocked stage,
 * starts the game and opens the LevelList page. Levels are grouped ten to a stage, and each stage
 * is a MapLocation. Stages 0 to 3 sit on LevelMap1 and later ones on LevelMap2. Doors between
 * stages are paid with flowers, meaning every level of the stage scored above its third star, or
 * with crowns. Cherry nodes start challenges whose cooldown timers are kept in PlayerPrefs.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The level map: level buttons, warps between maps, doors, cherry nodes and challenges.
/// </summary>
public class MapTests : GameTest
{
	const string Map1 = "Map/LevelMap1/";
	const string Map2 = "Map/LevelMap2/";

	/// <summary>
	/// Saved reads the device again on each use, so asserts see what was written and not the
	/// in-memory profile.
	/// </summary>
	static UserProfile Saved { get { return UserProfileUtils.ReadProfileFromDevice(); } }

	static bool Shown(string page) { return Host.Find("UI/" + page).activeSelf; }

	static bool Active(string path) { return Host.Find(path).activeInHierarchy; }

	/// <summary>
	/// Unlike the manager tests, this Click does not assert that the click landed, so clicks on
	/// locked buttons can be checked for having no effect.
	/// </summary>
	static void Click(string path) { Host.Click(Host.Find(path)); Host.Step(); }

	static string Button(int level)
	{
		// Level 10 gives (9)/10 = 0, which is Map1 MapLocation1. Level 11 gives 1, which is
		// MapLocation2. Level 41 gives 4, which is Map2 MapLocation5.
		int stage = (level - 1) / 10;
		return (stage < 4 ? Map1 : Map2) + "MapLocation" + (stage + 1) + "/Level" + level;
	}

	static string Door(int stage)
	{
		return Host.PathOf(Host.Find((stage < 4 ? Map1 : Map2) + "MapLocation" + (stage + 1)).GetComponentInChildren<MapDoor>().gameObject);
	}

	static int Stars(int level)
	{
		return Enumerable.Range(1, 3).Count(i => Active(Button(level) + "/Stars/Star" + i));
	}

	/// <summary>Saves the profile, starts the game and shows the map.</summary>
	void OpenMap(int current, int clear, int unlock, Action<UserProfile> edit = null)
	{
		// The edit runs before the profile is written, so the scores and items it sets are in
		// place when the scene loads.
		UserProfile profile = new UserProfile { current_level = current, clear_level = clear, unlock_stage = unlock };
		if (edit != null) edit(profile);
		UserProfileUtils.WriteProfileOnDevice(profile);
		StartGame();
		Host.Run(1.5f);
		UIAssistant.main.ShowPage("LevelList");
		Host.Step(2);
	}

	static void ScoreAboveThirdStar(UserProfile profile, int from, int to)
	{
		// Each score is set one point above the third star, because a score equal to it does not
		// count for the flower check.
		for (int level = from; level <= to; level++) profile.SetScore(level, Level.all[level].thirdStarScore + 1);
	}

	[Fact]
	public void Map_ShowsStarsLocksAndTheCurrentLevel_AndStartsAnOpenLevel()
	{
		// Level 1 at its third star score shows 3 stars, level 2 at its second star shows 2, and
		// the current level 3 shows 0 with the Target marker. Level 4 is past the current level,
		// so its stars are hidden and a click on it leaves the map open.
		OpenMap(3, 2, 0, p => { p.SetScore(1, Level.all[1].thirdStarScore); p.SetScore(2, Level.all[2].secondStarScore); });

		Assert.Equal(new[] { 3, 2, 0 }, new[] { Stars(1), Stars(2), Stars(3) });
		Assert.False(Active(Button(4) + "/Stars"));
		Assert.True(Active(Button(3) + "/Target"));
		Assert.False(Active(Button(2) + "/Target"));
		Assert.Equal("3", Host.Find(Button(3) + "/Number").GetComponent<TextMesh>().text);

		Click(Button(4));
		Assert.True(Shown("LevelList"));
		Click(Button(3));
		Assert.True(Shown("Field"));
		Assert.Equal(3, LevelProfile.main.level);
	}

	[Fact]
	public void Map_WarpsBetweenMaps_FromTheUnlockLevel()
	{
		// With the current level at 40, NextMap stays on map 1. At 41 it goes through Loading to
		// map 2, and the camera lines up on level 41's height.
		OpenMap(40, 40, 3);
		Click(Map1 + "NextMap");
		Host.Run(1.5f);
		Assert.True(Active(Map1 + "MapLocation1") && !Host.Find(Map2).activeSelf);

		ProfileAssistant.main.local_profile.current_level = 41;
		Click(Map1 + "NextMap");
		Assert.True(Shown("Loading"));
		Host.Run(1.5f);
		Assert.True(Shown("LevelList") && Active(Map2 + "MapLocation5") && !Host.Find(Map1).activeSelf);
		Assert.Equal(Host.Find(Button(41)).transform.position.y, LevelMap.mapCamera.transform.position.y);

		Click(Map2 + "PreviousMap");
		Host.Run(1.5f);
		Assert.True(Shown("LevelListUI"));
		Assert.True(Active(Map1 + "MapLocation1"));

		// The trip list holds two entries, and clicking the second, labelled "2", switches to map
		// 2.
		Transform list = Host.Find("UI/LevelList/Trip/List").transform;
		UIAssistant.main.ShowPage("LevelList");
		Host.Step(2);
		Assert.Equal(2, list.childCount);
		Assert.Equal("2", list.GetChild(1).GetComponentInChildren<Text>().text);
		Host.Click(list.GetChild(1).gameObject);
		Assert.True(Host.Find(Map2).activeSelf && !Host.Find(Map1).activeSelf);
	}

	[Fact]
	public void LevelButton_AtTheCurrentLevel_IsOpen_AndTheNextIsLocked()
	{
		// The current level 5 is playable, while level 6 is locked and a click on it keeps the map
		// shown.
		OpenMap(5, 4, 0);
		Assert.True(Active(Button(5) + "/Stars"));
		Assert.False(Active(Button(6) + "/Stars"));
		Click(Button(6));
		Assert.True(Shown("LevelList"));
	}

	[Fact]
	public void Door_WithFlowers_OpensTheNextArea()
	{
		// With all ten levels of stage 0 above their third star, paying with flowers unlocks at
		// once. The saved profile reads current level 11 and unlocked stage 1 before the event
		// ends. After the event is closed, stage 1's clouds are gone within six seconds and level
		// 11 opens.
		OpenMap(10, 10, 0, p => ScoreAboveThirdStar(p, 1, 10));
		Click(Door(0));
		Assert.True(Shown("Door"));

		Click("UI/Door/Flower");
		Assert.True(Shown("UnLockEvent"));
		Assert.Equal(new[] { 11, 1 }, new[] { Saved.current_level, Saved.unlock_stage });
		Host.Run(1.5f);
		Assert.Equal("SalmonFanfare", AudioAssistant.main.last_shot);
		Assert.False(Host.Find("UI/UnLockEvent/Nyamecon").GetComponent<Animator>().GetBool("AnimState"));

		Click("UI/UnLockEvent/Close");
		Host.Run(6f);
		Assert.False(Host.Find(Map1 + "MapLocation2/Clouds").activeSelf);
		Assert.True(Active(Button(11) + "/Stars"));
	}

	[Fact]
	public void Door_FlowerCheck_FailsOnAScoreEqualToTheThirdStar()
	{
		// Level 5 is set exactly at its third star, so the Flower page is shown and the current
		// level stays 10.
		OpenMap(10, 10, 0, p => { ScoreAboveThirdStar(p, 1, 10); p.SetScore(5, Level.all[5].thirdStarScore); });
		Click(Door(0));
		Click("UI/Door/Flower");
		Assert.True(Shown("Flower"));
		Assert.Equal(10, Saved.current_level);
	}

	/// <summary>
	/// OpenMap(stage / 4) switches to the map holding the door, for example map 1 for stage 5. With
	/// 30 crowns at stage 0 the door opens, leaving 0 crowns and current level 11. With 29 crowns
	/// the CrownShop opens and nothing is spent. At stage 5, 40 crowns leave 10 and current level
	/// 61.
	/// </summary>
	[Theory]
	[InlineData(0, 30, "UnLockEvent", 0, 11)]
	[InlineData(0, 29, "CrownShop", 29, 10)]
	[InlineData(5, 40, "UnLockEvent", 10, 61)]
	public void Door_Crowns_PayForTheNextArea(int stage, int crowns, string page, int crownsLeft, int current)
	{
		OpenMap(Scenes.DoorLevels[stage], Scenes.DoorLevels[stage], stage, p => p["crown"] = crowns);
		LevelList.main.OpenMap(stage / 4);
		Host.Step(2);
		Click(Door(stage));
		Click("UI/Door/Crown");
		Assert.True(Shown(page));
		Assert.Equal(new[] { crownsLeft, current }, new[] { Saved["crown"], Saved.current_level });
	}

	[Fact]
	public void Door_OfTheLastArea_ShowsNoMoreStage()
	{
		// Stage 6, the last one, shows NoMoreStage even after a flower payment, and the saved
		// level and stage stay 70 and 6.
		OpenMap(70, 70, 6, p => ScoreAboveThirdStar(p, 61, 70));
		LevelList.main.OpenMap(1);
		Host.Step(2);
		Click(Door(6));
		Click("UI/Door/Flower");
		Assert.True(Shown("NoMoreStage"));
		Assert.Equal(new[] { 70, 6 }, new[] { Saved.current_level, Saved.unlock_stage });
	}

	[Fact]
	public void Cherry_StartsAChallenge_CountsItsClear_AndWaitsForItsTimer()
	{
		OpenMap(15, 14, 1);
		string cherry = Map1 + "MapLocation1/Cherry";
		Assert.False(Active(cherry + "/Timer"));

		// Seeding the random generator here makes the challenge's drawn level repeatable. That
		// level falls between 1 and 9 for the cherry of MapLocation1, whose challenge level is 10.
		UnityEngine.Random.InitState(1);
		Click(cherry);
		Assert.True(Shown("Field") && SessionAssistant.main.isChallenge);
		Assert.Equal(10, SessionAssistant.main.challengeLevel);
		Assert.InRange(LevelProfile.main.level, 1, 9);

		int companions = Enumerable.Range(0, 6).Sum(i => ProfileAssistant.main.local_profile["salmon" + i]);
		// Dropping the target, setting a high score and leaving zero moves ends the level as
		// cleared within five seconds. The clear adds one companion across salmon0 to salmon5 and
		// saves the cherry timer.
		LevelProfile.main.target = FieldTarget.None;
		SessionAssistant.main.score = 100000;
		SessionAssistant.main.movesCount = 0;
		Assert.True(Host.RunUntil(() => Shown("ChallengeClear"), 5f));
		Assert.Equal(1, SessionAssistant.main.challengeCount);
		Assert.True(Host.Find("UI/ChallengeClear/Mark1").GetComponent<Animator>().GetBool("isEffect"));
		Assert.Equal(companions + 1, Enumerable.Range(0, 6).Sum(i => Saved["salmon" + i]));
		Assert.Equal(1, PlayerPrefs.GetInt("CherryTimer1IsSave"));
		Host.Run(1f);
		Assert.Equal("ChallengeAfter", Host.Find("UI/ChallengeClear/Mark1").GetComponent<Image>().sprite.name);

		Click("UI/ChallengeClear/Close");
		Assert.True(Shown("LevelList"));
		Host.Step(2);
		Assert.True(Active(cherry + "/Timer"));
		// After the clear the timer starts near one hour, shown as 00:59:xx, and a click on the
		// cherry while it runs does not start a level.
		Assert.StartsWith("00:59:", Host.Find(cherry + "/Timer").GetComponent<TextMesh>().text);
		Click(cherry);
		Assert.True(Shown("LevelList"));
	}

	[Fact]
	public void ChallengeClear_DrawsFromTheCompanionsOfTheClearLevelOfEachShow()
	{
		OpenMap(1, 0, 0);
		for (int show = 0; show < 60; show++)
		{
			if (show == 30) ProfileAssistant.main.local_profile.clear_level = 50;
			// Showing LevelList between the shows lets each ChallengeClear show draw again.
			UIAssistant.main.ShowPage("LevelList");
			UIAssistant.main.ShowPage("ChallengeClear");
		}
		// Thirty of companion 0 at clear level 0, then about one in six of the thirty from all six.
		Assert.InRange(Saved["salmon0"], 30, 40);
	}

	[Theory]
	[InlineData(10, false)]
	[InlineData(11, true)]
	public void Cherry_PlaysOnlyPastItsLevel(int current, bool plays)
	{
		// The cherry of MapLocation1 plays only from current level 11. At 10 the click leaves the
		// map shown.
		OpenMap(current, current - 1, 1);
		Click(Map1 + "MapLocation1/Cherry");
		Assert.Equal(plays, Shown("Field"));
	}

	[Fact]
	public void CherryTimer_IsKeptAcrossStarts()
	{
		OpenMap(15, 14, 1);
		// The timer was saved 1200 seconds ago, so about 3600 - 1200 = 2400 seconds are left,
		// shown as 00:39:xx. The range allows for the frames run since then.
		DateTimeAssistant.SaveDateTime("CherryTimer1", DateTime.Now.AddSeconds(-1200));
		PlayerPrefs.SetInt("CherryTimer1IsSave", 1);
		PlayerPrefs.Save();

		Host.LoadScene("Game");
		Host.Step(2);
		UIAssistant.main.ShowPage("LevelList");
		Host.Step(2);
		float left = LevelCherryAssistant.main.GetCherryTimer(0).GetTotalTime();
		Assert.InRange(left, 2390f, 2401f);
		Assert.StartsWith("00:39:", Host.Find(Map1 + "MapLocation1/Cherry/Timer").GetComponent<TextMesh>().text);
	}
}
