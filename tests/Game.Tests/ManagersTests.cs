/*
 * Each test saves the state it needs into PlayerPrefs, such as the last login time, the bonus
 * streak or the message box. It then starts the Game scene through the base class and advances the
 * simulated Host by frames or seconds. It drives the UI by object path and checks what ends up in
 * PlayerPrefs, in the saved profile and in the scene's objects. Saved state has to be written
 * before StartGame, because each case expects the scene to start from it.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using AutoLocalization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The Game scene's managers: language, login bonus, message box, sound and characters, pages, profile.
/// </summary>
public class ManagersTests : GameTest
{
	public ManagersTests()
	{
		// The one-time start bonus also writes to the message box; it is not under test here.
		PlayerPrefs.SetInt("START_REWARD_171020", 1);
	}

	static bool Shown(string page) { return Host.Find("UI/" + page).activeSelf; }

	/// <summary>
	/// Click fails the test when Host.Click returns false, so a wrong or unclickable path cannot
	/// pass silently. It then steps one frame so the click's effects are in place before the next
	/// assert.
	/// </summary>
	static void Click(string path) { Assert.True(Host.Click(Host.Find(path))); Host.Step(); }

	static void LastLogin(DateTime time) { DateTimeAssistant.SaveDateTime("LOGIN_TIME", time); }

	static string Text(string path) { return Host.Find(path).GetComponent<Text>().text; }

	/// <summary>
	/// Counts the check marks shown on the seven day slots, Day1 to Day7, of the login bonus panel.
	/// </summary>
	static int CheckedDays()
	{
		return Enumerable.Range(1, 7).Count(d => Host.Find("UI/LoginBonusPanel/Day" + d + "/Check").activeSelf);
	}

	// Language
	[Fact]
	public void Language_ChosenInOptions_ChangesTheTexts()
	{
		// A login saved for yesterday gives a bonus on start, and that opens the message window.
		// The window is closed before the option button is used.
		LastLogin(DateTime.Now.AddDays(-1));
		StartGame();
		Host.Run(1.5f);
		Click("UI/MessageWindow/Close");
		Assert.Equal(AvailableLanguage.Japanese, LocalizationData.Entity.CurrentLanguage);
		Assert.Equal("ログインボーナスを受け取れます！", Text("UI/LoginBonusPanel/NextTimer"));

		Click("UI/HUD/OptionButton");
		Dropdown menu = Host.Find("UI/Option/Language").GetComponent<Dropdown>();
		// The dropdown lists English before Japanese, so value 1 is the Japanese default checked
		// above.
		Assert.Equal(new[] { "English", "Japanese" }, menu.options.Select(o => o.text));
		Assert.Equal(1, menu.value);
		Click("UI/Option/Language/List/English");
		Click("UI/Option/Close");

		Assert.Equal(AvailableLanguage.English, LocalizationData.Entity.CurrentLanguage);
		Assert.True(Shown("LoginBonusPanel"));
		// The panel's text changes to English as soon as the option page closes, with no scene
		// reload.
		Assert.Equal("Daily bonus ready!", Text("UI/LoginBonusPanel/NextTimer"));
		Host.Tap(Vector2.zero);
		Assert.False(MessageAssistant.main.m_IsFirstLoad);
	}

	// The first claim
	[Fact]
	public void LoginBonus_FirstLaunch_PutsTreasureAndCherriesInTheBox()
	{
		// No login time is saved, so this is the first claim. The streak goes to 1, one day is
		// checked, and two records are stored: count 1 of type 2, then count 100 of type 0.
		StartGame();
		Host.Run(1.5f);

		Assert.Equal(1, PlayerPrefs.GetInt("LOGIN_BONUS_KEY"));
		Assert.Equal(new[] { "1,2", "100,0" }, Records());
		Assert.Equal(1, CheckedDays());
		Assert.True(Shown("MessageWindow"));
		Click("UI/MessageWindow/Close");
		Assert.True(Shown("LoginBonusPanel"));
	}

	/// <summary>
	/// The cases, as (days since last login, saved streak): (0,3) was already claimed today, so the
	/// streak stays 3 and nothing is added. (1,3) is the next day, so the streak goes to 4 with 100
	/// cherries. (2,3) skips a day, so the streak drops back to 1. (1,6) is the seventh day, so the
	/// saved streak wraps to 0 while all seven checks show, with 1000 cherries.
	/// </summary>
	[Theory]
	[InlineData(0, 3, 3, 3, null)]
	[InlineData(1, 3, 4, 4, "100,0")]
	[InlineData(2, 3, 1, 1, "100,0")]
	[InlineData(1, 6, 0, 7, "1000,0")]
	public void LoginBonus_Streak(int daysAgo, int streak, int savedStreak, int checkedDays, string cherries)
	{
		LastLogin(DateTime.Now.AddDays(-daysAgo));
		PlayerPrefs.SetInt("LOGIN_BONUS_KEY", streak);
		StartGame();
		Host.Run(1f);

		Assert.Equal(savedStreak, PlayerPrefs.GetInt("LOGIN_BONUS_KEY"));
		Assert.Equal(checkedDays, CheckedDays());
		Assert.Equal(cherries == null ? new string[0] : new[] { "1,2", cherries }, Records());
	}

	[Fact]
	public void LoginBonus_AfterToday_TimerCountsDownToMidnight()
	{
		LastLogin(DateTime.Now);
		StartGame();
		Host.Run(1f);

		// A login saved for today gives no bonus. The timer text ends in hh:mm:ss, and that is
		// read back as a TimeSpan. For example, at 21:00:00 the expected time left is 03:00:00,
		// and a three second margin covers the frames run since.
		Match time = Regex.Match(Text("UI/LoginBonusPanel/NextTimer"), @"(\d\d):(\d\d):(\d\d)$");
		Assert.True(time.Success);
		TimeSpan left = new TimeSpan(int.Parse(time.Groups[1].Value), int.Parse(time.Groups[2].Value), int.Parse(time.Groups[3].Value));
		Assert.InRange((DateTime.Today.AddDays(1) - DateTime.Now - left).TotalSeconds, -3, 3);
	}

	// The stored records without their message: "count,type".
	static string[] Records()
	{
		// For example, "B,3,1;" splits into the single entry "B,3,1", since the empty entry after
		// the last ';' is dropped. Cutting it after the first comma leaves "3,1".
		return PlayerPrefs.GetString("MESSAGE_SAVE", "").Split(';', StringSplitOptions.RemoveEmptyEntries)
			.Select(r => r.Substring(r.IndexOf(',') + 1)).ToArray();
	}

	// Message box
	[Fact]
	public void MessageBox_ReceiveOneThenAll_AddsToTheSavedProfile()
	{
		LastLogin(DateTime.Now);
		StartGame();
		MessageAssistant.main.SetMessageBox("A", 2, ItemType.diamond);
		MessageAssistant.main.SetMessageBox("B", 3, ItemType.diamond);
		// Reloading the scene makes the box come back from MESSAGE_SAVE and not from the records
		// held in memory.
		Host.LoadScene("Game");
		Host.Step(2);

		Click("UI/HUD/MessageButton");
		Transform list = Host.Find("UI/MessageBox/List").transform;
		Assert.Equal(2, list.childCount);
		Click(Host.PathOf(list.GetChild(0).gameObject) + "/Receive");
		// Receiving the first diamond record adds its count of 2 to the profile's "crown", leaving
		// only B's record saved. GetAll then adds B's 3, for a total of 5, and empties the save.
		Assert.Equal(2, UserProfileUtils.ReadProfileFromDevice()["crown"]);
		Assert.Equal("B,3,1;", PlayerPrefs.GetString("MESSAGE_SAVE"));
		Assert.True(Shown("MessageWindow"));

		Click("UI/MessageWindow/Close");
		Assert.True(Shown("MessageBox"));
		Click("UI/MessageBox/GetAll");
		Assert.Equal(5, UserProfileUtils.ReadProfileFromDevice()["crown"]);
		Assert.Equal("", PlayerPrefs.GetString("MESSAGE_SAVE"));
	}

	[Fact]
	public void MessageBox_Treasure_OpensThroughTheAdIntoACrown()
	{
		LastLogin(DateTime.Now);
		StartGame();
		// A treasure record opens the RewardTreasure page and not the message window. Opening it
		// shows one Maio ad and leaves a single "1,1" record.
		MessageAssistant.main.SetMessageBox("T", 1, ItemType.treasure);
		Click("UI/HUD/MessageButton");
		Click(Host.PathOf(Host.Find("UI/MessageBox/List").transform.GetChild(0).gameObject) + "/Receive");
		Assert.True(Shown("RewardTreasure"));

		int ads = Maio.ShowCount;
		Click("UI/RewardTreasure/Open");
		Assert.Equal(ads + 1, Maio.ShowCount);
		Assert.Equal(new[] { "1,1" }, Records());
		Click("UI/MessageWindow/Close");
		Assert.True(Shown("LevelList"));
	}

	[Fact]
	public void MessageBox_EmptyBox()
	{
		LastLogin(DateTime.Now);
		StartGame();
		MessageAssistant.main.SetMessageBox("Hi", 3, ItemType.diamond);
		// The Inform badge lights while the box holds a message. Emptying the save and reloading
		// the box turns the badge off, and receiving all from the empty box puts the
		// not-more-received text in the message window.
		Assert.True(Host.Find("UI/HUD/MessageButton/Inform").GetComponent<Image>().enabled);

		PlayerPrefs.SetString("MESSAGE_SAVE", "");
		MessageAssistant.main.LoadMessageBox();
		Assert.False(Host.Find("UI/HUD/MessageButton/Inform").GetComponent<Image>().enabled);
		MessageAssistant.main.AllReceiveItem();
		Host.Step();
		Assert.Equal(LocalizationData.Entity.GetLocalizedText(LocalizedTextKey.MP_NotMoreReceived),
			Host.Find("UI/MessageWindow/Window").GetComponentInChildren<MessageWindowObject>().GetComponentsInChildren<Text>().Last().text);
	}

	// Sound and characters
	[Fact]
	public void Sound_TogglesKeepVolumes_MusicFollowsPages_CharacterMoves()
	{
		LastLogin(DateTime.Now);
		StartGame();
		// Music follows the page, Map on the map and Puzzle in a level, and showing Loading plays
		// the Transition shot.
		Assert.Equal("Map", AudioAssistant.main.current_music);
		Level.LoadLevel(1);
		Host.Run(1f);
		Assert.Equal("Puzzle", AudioAssistant.main.current_music);
		UIAssistant.main.ShowPage("Loading");
		Assert.Equal("Transition", AudioAssistant.main.last_shot);

		Click("UI/HUD/OptionButton");
		Click("UI/Option/Music");
		Click("UI/Option/Sound");
		// Turning both toggles off sets the music volume to 0 and makes Shot play nothing, so
		// last_shot stays null. After a scene reload the sfx volume is still 0 and the toggle
		// still reads off.
		Assert.Equal(0f, AudioAssistant.main.musicVolume);
		AudioAssistant.main.last_shot = null;
		AudioAssistant.Shot("Buy");
		Assert.Null(AudioAssistant.main.last_shot);

		Host.LoadScene("Game");
		Host.Step(2);
		Assert.Equal(0f, AudioAssistant.main.sfxVolume);
		Click("UI/HUD/OptionButton");
		Assert.False(Host.Find("UI/Option/Music").GetComponent<Toggle>().isOn);

		Animator chara = Host.Find("Live2D/OnyankoPon").GetComponent<Animator>();
		// CharaPriorityAction sets the Motion integer and fires the OneShot trigger, and
		// OnyankoDanceStart sets the Dance bool.
		Live2DAssistant.main.CharaPriorityAction(Live2DCharaType.OnyankoPon, 2);
		Assert.Equal(2, chara.GetInteger("Motion"));
		Assert.True(chara.IsTriggerSet("OneShot"));
		Live2DAssistant.main.OnyankoDanceStart();
		Assert.True(chara.GetBool("Dance"));
	}

	[Fact]
	public void ShowPage_ShowsOnlyThatPage_BackReturnsToTheRecordedOne()
	{
		LastLogin(DateTime.Now);
		StartGame();
		// ShowPage hides every other page. Back returns to the page shown before, and
		// AddPageHistory lets Back land on a page that was never shown by ShowPage.
		UIAssistant.main.ShowPage("MessageBox");
		Assert.True(Shown("MessageBox"));
		Assert.False(Shown("LevelList"));
		Assert.False(Shown("Option"));

		UIAssistant.main.ShowPage("Option");
		UIAssistant.main.Back();
		Assert.True(Shown("MessageBox"));
		Assert.False(Shown("Option"));

		UIAssistant.main.AddPageHistory("LevelList");
		UIAssistant.main.ShowPage("MessageWindow");
		UIAssistant.main.Back();
		Assert.True(Shown("LevelList"));
		Assert.False(Shown("MessageWindow"));
	}
}
