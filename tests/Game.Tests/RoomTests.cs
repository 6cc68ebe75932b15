/*
 * Exercises the room reached from LevelList: its first-visit tutorial, buying items with seeds,
 * placing owned items for free, restoring them at the next start, the catalogue load and the item
 * pages. Launch writes the level and seeds into the saved profile before the game starts. Enter
 * waits through the Loading page into Room, and Choose opens a type's window and picks a frame.
 * Purchases are checked through the seed count, the item's unlock status, the PlayerPrefs key of
 * its type and the sprite placed in the room.
 */
using System;
using System.Linq;
using Room;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The room's catalogue, buying, placing and its tutorial.
/// </summary>
public class RoomTests : GameTest
{
	const string WINDOW = "UI/Room/ItemWindow/";

	static bool Shown(string page) { return Host.Find("UI/" + page).activeSelf; }

	static void Click(string path) { Click(Host.Find(path)); }

	/// <summary>
	/// Unlike a plain Host.Click, this asserts that the click was taken, so a blocked button fails
	/// the test at once.
	/// </summary>
	static void Click(GameObject target) { Assert.True(Host.Click(target)); Host.Step(); }

	static string Text(string path) { return Host.Find(path).GetComponent<Text>().text; }

	static int Seeds { get { return ProfileAssistant.main.local_profile["seed"]; } }

	/// <summary>
	/// Frames are the item window's children in order, so a frame index is an item's position on
	/// the open page.
	/// </summary>
	static Transform[] Frames() { return Host.Find(WINDOW + "Frames").transform.Cast<Transform>().ToArray(); }

	static string Placed(string type) { return Host.Find("UI/Room/RoomObjects/" + type).GetComponent<Image>().sprite.name; }

	/// <summary>
	/// Tests that call this skip the tutorial, so the type buttons take clicks from the start.
	/// </summary>
	static void TutorialDone() { PlayerPrefs.SetInt("KeyIsFirstRoomTutorial", 0); }

	// A later launch at this level with these seeds, without the login bonus.
	void Launch(int level, int seeds)
	{
		// Reading the saved profile first keeps what an earlier start saved; a new profile is used
		// only when none is saved.
		UserProfile profile = UserProfileUtils.ReadProfileFromDevice() ?? new UserProfile();
		profile.current_level = level;
		profile["seed"] = seeds;
		UserProfileUtils.WriteProfileOnDevice(profile);
		DateTimeAssistant.SaveDateTime("LOGIN_TIME", DateTime.Now);
		StartGame();
	}

	void Enter()
	{
		Click("UI/LevelList/RoomIcon");
		Assert.True(Shown("Loading"));
		// Loading must show first and be gone once Room is up; the extra Step lets the room
		// settle.
		Assert.True(Host.RunUntil(() => Shown("Room"), 5f));
		Assert.False(Shown("Loading"));
		Host.Step();
	}

	// Opens the item window of a type and chooses the item shown in the frame at that position.
	void Choose(string type, int frame)
	{
		Click("UI/Room/Buttons/" + type + "Button");
		Click(Frames()[frame].gameObject);
	}

	[Fact]
	public void FirstVisit_TutorialBuysAndPlacesACup()
	{
		Launch(6, 500);
		Enter();
		Assert.True(Host.Find("UI/Room/Tutorial").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("RT_1"));
		// While the tutorial is on its first step, the other type buttons refuse clicks.
		Assert.False(Host.Click(Host.Find("UI/Room/Buttons/TableButton")));

		Click("UI/Room/Tutorial/RT_1");
		Assert.True(Host.Find(WINDOW.TrimEnd('/')).GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Show"));
		// The cup page lists two prices, 300 and 800. The first cup costs 300 of the 500 seeds,
		// which leaves 200 in the saved profile.
		Assert.Equal(new[] { "300", "800" }, Frames().Select(f => f.Find("Money").GetComponent<Text>().text));
		Click(Frames()[0].gameObject);
		Assert.Equal("Cup 2", Text(WINDOW + "Confirm/Name/Text"));
		Assert.Equal("A plain cup.", Text(WINDOW + "Confirm/Description/Text"));
		Assert.Equal("300", Text(WINDOW + "Confirm/Item/Money"));
		Assert.Equal("Buy", Text(WINDOW + "Confirm/OK/Text"));

		Click(WINDOW + "Confirm/OK");
		Assert.Equal(200, UserProfileUtils.ReadProfileFromDevice()["seed"]);
		Assert.Equal(1, PlayerPrefs.GetInt("RoomObjectCup"));
		Assert.Equal("Cup2", Placed("Cup"));
		// A purchase made through the tutorial ends it.
		Assert.False(RoomTutoriAssistant.main.GetIsFirstRoomTutorial());
		// Reopened and cancelled, the window puts back the cup just bought.
		Click("UI/Room/Buttons/CupButton");
		Click(WINDOW + "Cancel");
		Assert.Equal("Cup2", Placed("Cup"));

		// A new start must restore the bought cup as unlocked once its sprites have loaded.
		StartGame();
		Assert.True(Host.RunUntil(() => RoomAssistant.main.IsLoadSprite, 3f));
		Assert.Equal(1, RoomItemContainer.main.Get(1).Status.isUnlock);
	}

	[Fact]
	public void Catalogue_ABadValueStopsTheLoadAtThatItem()
	{
		PlayerPrefs.SetInt("FIRST_LOAD", 1);
		Host.LoadScene("Game");
		string json = Resources.Load<TextAsset>("RoomItemData").text;
		// One value in the catalogue JSON is swapped before the load. The load then stops with
		// KeyNotFoundException at that item and keeps only the single item read before it.
		Host.SetField(RoomItemContainer.main, "m_roomItemData", new TextAsset(json.Replace("\"Level_2\"", "\"Level_9\"")));
		Assert.True(Host.RunUntil(() => Host.Logs.Exists(l => l.Contains("KeyNotFoundException")), 3f));
		Assert.Single(RoomItemContainer.main.GetAll());
	}

	[Fact]
	public void Buy_TooFewSeeds_OpensNotPokoAndKeepsTheItemLocked()
	{
		TutorialDone();
		Launch(6, 500);
		Enter();
		Choose("Cup", 2);
		// The third cup costs more than 500 seeds, so OK opens NotPoko and nothing is spent,
		// unlocked or placed.
		Click(WINDOW + "Confirm/OK");

		Assert.True(Shown("NotPoko"));
		Assert.Equal(500, Seeds);
		Assert.Equal(0, RoomItemContainer.main.Get(2).Status.isUnlock);
		Assert.Equal(0, PlayerPrefs.GetInt("RoomObjectCup"));
	}

	[Fact]
	public void Placed_IsRestoredAtTheNextStart_AndPlacesAgainForFree()
	{
		TutorialDone();
		Launch(6, 500);
		Enter();
		Choose("Table", 1);
		Click(WINDOW + "Confirm/OK");
		// The second table costs 300, taking 500 seeds down to 200.
		Assert.Equal(200, Seeds);

		StartGame();
		Enter();
		Assert.Equal("Table2", Placed("Table"));
		Assert.Equal(1, RoomItemContainer.main.Get(4).Status.isUnlock);
		Assert.False(Host.Find("UI/Room/Tutorial").GetComponent<Animator>().enabled);
		// After a restart the bought table is back in place and the tutorial stays off. Choosing
		// the first table shows Put instead of Buy and spends nothing.
		Choose("Table", 0);
		Assert.Equal("Put", Text(WINDOW + "Confirm/OK/Text"));
		Click(WINDOW + "Confirm/OK");
		Assert.Equal(200, Seeds);
		Assert.Equal(3, PlayerPrefs.GetInt("RoomObjectTable"));
	}

	// Pages of two item frames of a type, as ItemWindowController turns them.
	static Transform[] Pages(string type, out ItemWindowController pages)
	{
		// The controller gets two create points and a type through its private fields. After one
		// Step each point holds one frame as its first child, and those frames are returned.
		GameObject[] points = { new GameObject("Point0"), new GameObject("Point1") };
		pages = new GameObject("Pages").AddComponent<ItemWindowController>();
		Host.SetField(pages, "m_itemFrameCreatePoints", points.ToList());
		Host.SetField(pages, "m_objectType", type);
		Host.Step();
		return points.Select(p => p.transform.GetChild(0)).ToArray();
	}

	static bool Checked(Transform frame) { return frame.Find("CheckIcon").GetComponent<Image>().enabled; }

	[Fact]
	public void ItemPages_CheckOnlyTheChosenItem_AndStayOnTheFirstPageOfAnEmptyType()
	{
		TutorialDone();
		Launch(6, 500);
		Enter();
		ItemWindowController pages;
		Transform[] frames = Pages("Cup", out pages);
		// Cup 2 chosen; the pages hold Cup 1 and 2, then Cup 3 and an empty slot.
		Click(frames[1].gameObject);
		pages.Next();
		pages.Back();
		// Going forward and back keeps the check on Cup 2 only; on the second page neither frame
		// is checked.
		Assert.Equal(new[] { false, true }, frames.Select(Checked));
		pages.Next();
		Assert.Equal(new[] { false, false }, frames.Select(Checked));

		// A type with no items keeps its first, empty page.
		frames = Pages("Chair", out pages);
		pages.Next();
		// With no Chair items, Next stays on the first page, whose frame has its button disabled.
		Assert.False(frames[0].GetComponent<Button>().enabled);
	}
}
