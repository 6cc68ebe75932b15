/*
 * Builds the level map: two LevelMaps under an inactive "Map" object, areas 1 to 4 on the first
 * and 5 to 7 on the second. Each area holds ten level buttons ending at its door level, the door,
 * clouds tied to the previous door and a cherry node, all placed by LevelPosition. MapView is
 * given the Map object and the LevelList and LevelListUI pages so the map appears only with them.
 * The Door and notice pages, the trip window and the challenge-clear page are built here too.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	// Each area ends with a door level; the first map holds areas 1-4, the second areas 5-7.
	public static readonly int[] DoorLevels = { 10, 20, 30, 40, 50, 60, 70 };
	/// <summary>
	/// Goes to every door's unlockdiamond and into the Door page's text.
	/// </summary>
	public const int DoorCrowns = 30;
	/// <summary>
	/// Splits DoorLevels between the maps: indexes 0 to 3 on the first, 4 to 6 on the second.
	/// </summary>
	const int AreasOfFirstMap = 4;

	/// <summary>
	/// The level map: LevelList with its two LevelMaps under "Map" (shown with the map pages),
	/// their areas with level buttons, doors, clouds, cherry nodes and warps; the map's assistants;
	/// and the pages of the doors, the warps and the challenge.
	/// </summary>
	static partial void BuildMap()
	{
		// A cherry node waits an hour after its challenge.
		GameObject cherryTimer = Prefab("CherryTimer", typeof(CherryTimer));
		Set(cherryTimer.GetComponent<CherryTimer>(), "m_hour", 1f);
		Content(cherryTimer);

		Add<LevelCherryAssistant>("MapAssistants");
		Add<MapAssistant>("MapAssistants");
		Add<MapEffect>("MapAssistants").mapParticles = new ParticleSystem[] { Add<ParticleSystem>("MapAssistants/UnlockEffect") };
		BuildDoorPages();

		// Starts inactive; MapView switches it on while one of its pages is active.
		GameObject map = Go("Map", false);
		Camera camera = Add<Camera>("Map/MapCamera");
		camera.transform.position = new Vector3(0, 0, -10);
		GameObject particle = Host.MakePrefab(Go("Prefabs/LevelParticle"));

		List<LevelMap> maps = new List<LevelMap>();
		for (int m = 0; m < 2; m++)
		{
			string mapPath = "Map/LevelMap" + (m + 1);
			LevelMap levelMap = Add<LevelMap>(mapPath);
			Set(levelMap, "m_mapCamera", camera);
			List<MapLocation> locations = new List<MapLocation>();
			// The first map takes stages 0 to 3 at x 100, the second stages 4 to 6 at x 200.
			int first = m == 0 ? 0 : AreasOfFirstMap;
			int last = m == 0 ? AreasOfFirstMap : DoorLevels.Length;
			for (int stage = first; stage < last; stage++)
			{
				// Location names count across both maps, so the second map holds MapLocation5 to
				// MapLocation7.
				locations.Add(BuildLocation(mapPath + "/MapLocation" + (stage + 1), stage, (m + 1) * 100, particle));
			}
			Set(levelMap, "m_locations", locations);
			maps.Add(levelMap);
		}

		// DoorLevels[3] + 1 gives 41, the first level of the second map.
		int firstOfSecond = DoorLevels[AreasOfFirstMap - 1] + 1;
		NextMapWarpButton next = Add<NextMapWarpButton>("Map/LevelMap1/NextMap");
		next.SetUnlockLevel(firstOfSecond);
		// Level 41 is odd, so LevelPosition gives (98.5, 80) and WarpSign lifts the sign to y 82.
		WarpSign(next.gameObject, LevelPosition(100, DoorLevels[AreasOfFirstMap - 1] + 1));
		PreviouseMapWarpButton previous = Add<PreviouseMapWarpButton>("Map/LevelMap2/PreviousMap");
		// Level 40 is even, so the sign sits at (201.5, 78) and is lifted to y 80.
		WarpSign(previous.gameObject, LevelPosition(200, firstOfSecond - 1));

		Set(Add<LevelList>("MapAssistants"), "m_levelMaps", maps);

		GameObject levelList = Go("UI/LevelList");
		levelList.AddComponent<LevelButtonLevelListUI>();
		Page("LevelListUI").AddComponent<LevelButtonLevelListUI>();
		Page("MapLoading");
		MapView view = Add<MapView>("MapAssistants");
		view.map = map;
		// Either page being active keeps the map shown.
		view.pages = new GameObject[] { levelList, Go("UI/LevelListUI") };
		BuildTripWindow();
		BuildChallengeClear();
	}

	static Vector3 LevelPosition(float x, int level)
	{
		// Even levels sit 1.5 to the right of x and odd ones 1.5 to the left, two units apart in
		// height: level 11 at x 100 is (98.5, 20).
		return new Vector3(x + (level % 2 == 0 ? 1.5f : -1.5f), (level - 1) * 2f, 0);
	}

	/// <summary>An area: its ten level buttons, its door at the last one, the clouds of the door
	/// before it, and its cherry node.</summary>
	static MapLocation BuildLocation(string path, int stage, float x, GameObject particle)
	{
		MapLocation location = Add<MapLocation>(path);
		location.stage = stage;
		Set(location, "m_background", Blank("Background" + (stage + 1)));
		// Ten levels end at the door: stage 1 covers levels 11 to 20.
		int door = DoorLevels[stage];
		for (int level = door - 9; level <= door; level++)
		{
			BuildLevelButton(path + "/Level" + level, level, LevelPosition(x, level), particle);
		}

		MapDoor mapDoor = Add<MapDoor>(path + "/Door");
		// The door sits 2.5 further out on the same side as its own level button.
		mapDoor.transform.position = LevelPosition(x, door) + new Vector3(door % 2 == 0 ? 2.5f : -2.5f, 0, 0);
		mapDoor.doorlevel = door;
		mapDoor.unlockdiamond = DoorCrowns;
		Add<Animator>(path + "/Door");
		Add<BoxCollider2D>(path + "/Door");
		Set(mapDoor, "m_doorsprite", Add<SpriteRenderer>(path + "/Door/Top"));
		Set(mapDoor, "m_doorsprite_under", Add<SpriteRenderer>(path + "/Door/Under"));
		Set(mapDoor, "m_doorTopSprites", Blanks("DoorTop", 10));
		Set(mapDoor, "m_doorUnderSprites", Blanks("DoorUnder", 10));
		mapDoor.m_TargetObject = Go(path + "/Door/Target");

		// The first area gets no clouds; later ones carry the previous area's door level and sit
		// at the height of level door - 5.
		if (stage > 0)
		{
			Door clouds = Add<Door>(path + "/Clouds");
			clouds.doorLevel = DoorLevels[stage - 1];
			clouds.transform.position = LevelPosition(x, door - 5);
			Set(clouds, "m_cloudR", Add<SpriteRenderer>(path + "/Clouds/Right").transform);
			Set(clouds, "m_cloudL", Add<SpriteRenderer>(path + "/Clouds/Left").transform);
		}

		Add<CherryMap>(path + "/Cherry");
		// The cherry node sits 3 units to the side opposite the door, at the height of level door
		// - 5.
		Go(path + "/Cherry").transform.position = LevelPosition(x, door - 5) + new Vector3(door % 2 == 0 ? -3f : 3f, 0, 0);
		Add<BoxCollider2D>(path + "/Cherry");
		Add<SpriteRenderer>(path + "/Cherry/BG");
		Add<TextMesh>(path + "/Cherry/Timer");
		Add<TextMesh>(path + "/Cherry/TimerBack");
		return location;
	}

	static void BuildLevelButton(string path, int level, Vector3 position, GameObject particle)
	{
		LevelButton button = Add<LevelButton>(path);
		button.transform.position = position;
		button.level = level;
		Add<BoxCollider2D>(path);
		button.background = Add<SpriteRenderer>(path + "/BG");
		button.level_number = Add<TextMesh>(path + "/Number");
		button.level_backNumber = Add<TextMesh>(path + "/NumberBack");
		button.m_TargetObject = Go(path + "/Target");
		Set(button, "m_particle", particle);
		button.stars = Add<ScoreStarFromMemory>(path + "/Stars");
		GameObject[] stars = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			stars[i] = Go(path + "/Stars/Star" + (i + 1));
		}
		Set(button.stars, "m_stars", stars);
	}

	static void WarpSign(GameObject sign, Vector3 position)
	{
		sign.transform.position = position + new Vector3(0, 2f, 0);
		sign.AddComponent<BoxCollider2D>();
		// Host.PathOf gives the sign's path, so BG becomes its child.
		Add<SpriteRenderer>(Host.PathOf(sign) + "/BG");
	}

	static Sprite[] Blanks(string name, int count)
	{
		Sprite[] sprites = new Sprite[count];
		for (int i = 0; i < count; i++)
		{
			sprites[i] = Blank(name + i);
		}
		return sprites;
	}

	/// <summary>
	/// Without closeTo the Close button goes Back; with it, Close shows that page.
	/// </summary>
	static void MapNotice(string page, string message, string closeTo = null)
	{
		Page(page);
		Label("UI/" + page + "/Message", message);
		if (closeTo == null)
		{
			BackButton("UI/" + page + "/Close");
		}
		else
		{
			Btn("UI/" + page + "/Close", () => UIAssistant.main.ShowPage(closeTo));
		}
	}

	/// <summary>The Door page's flower and crown buttons run what DoorAssistant holds.</summary>
	static void BuildDoorPages()
	{
		MapNotice("Door", "Open the next area with flowers, or with " + DoorCrowns + " crowns.");
		DoorAssistant doors = Add<DoorAssistant>("MapAssistants");
		// DoorAssistant gets the DoorLevels array itself, not a copy.
		doors.doorlockLevels = DoorLevels;
		Set(doors, "m_flowerButton", Btn("UI/Door/Flower"));
		Set(doors, "m_diamondButton", Btn("UI/Door/Crown"));

		MapNotice("Flower", "Score above three stars on each of the ten levels before the door.", "LevelList");
		MapNotice("CrownShop", "Not enough crowns.", "LevelList");
		MapNotice("NoMoreStage", "There are no more areas yet.", "LevelList");
		MapNotice("UnLockEvent", "A new area is open!", "LevelList");
		Animator anim = Add<Animator>("UI/UnLockEvent/Nyamecon");
		UnlockAnimation unlock = Add<UnlockAnimation>("UI/UnLockEvent/Nyamecon");
		// When AnimState changes, the handler runs one second later; only a change to true plays
		// the sound and ends the animation.
		Add<AnimationEvents>("UI").OnBool(anim, "AnimState", 1.0f, on =>
		{
			if (on)
			{
				unlock.ShotOpenSE();
				unlock.AnimEnd();
			}
		});
		UnlockNyamecon nyamecon = Add<UnlockNyamecon>("UI/UnLockEvent/Nyamecon");
		Set(nyamecon, "m_topNyameconImage", Add<Image>("UI/UnLockEvent/Nyamecon/Top"));
		Set(nyamecon, "m_underNyameconImage", Add<Image>("UI/UnLockEvent/Nyamecon/Under"));
	}

	/// <summary>The list of maps on the LevelList page: a warp button per map.</summary>
	static void BuildTripWindow()
	{
		string path = "UI/LevelList/Trip";
		Add<Animator>(path);
		Room.RoomWindow window = Add<Room.RoomWindow>(path);
		// The names of the window's animation states.
		Set(window, "m_wait", "Wait");
		Set(window, "m_show", "Show");
		Set(window, "m_hide", "Hide");
		Map.LevelTripWindow trip = Add<Map.LevelTripWindow>(path);
		Set(trip, "m_parent", Go(path + "/List").transform);
		Set(trip, "m_scrollbar", Add<Scrollbar>(path + "/Scrollbar"));

		Map.LevelWarpButton warp = Add<Map.LevelWarpButton>("Prefabs/LevelWarpButton");
		Btn("Prefabs/LevelWarpButton", warp.WarpLevel);
		Label("Prefabs/LevelWarpButton/Text");
		// The trip window gets the button component, which is then registered as a prefab.
		Set(trip, "m_levelWarpButton", warp);
		Host.MakePrefab(warp.gameObject);
		Btn("UI/LevelList/TripButton", trip.Play);
	}

	/// <summary>A cleared challenge marks its count and gives a companion.</summary>
	static void BuildChallengeClear()
	{
		Page("ChallengeClear");
		for (int i = 1; i <= 3; i++)
		{
			string path = "UI/ChallengeClear/Mark" + i;
			Animator anim = Add<Animator>(path);
			ChallengeClearNumber mark = Add<ChallengeClearNumber>(path);
			// Each mark swaps its sprite half a second after its isEffect bool turns true; a
			// change to false does nothing.
			Add<AnimationEvents>("UI").OnBool(anim, "isEffect", 0.5f, on => { if (on) mark.ChangeSprite(); });
			Set(mark, "m_ChallengeNumbers", i);
			Set(mark, "m_challengeImage", Add<Image>(path));
			Set(mark, "m_beforeSprite", Blank("ChallengeBefore"));
			Set(mark, "m_afterSprite", Blank("ChallengeAfter"));
		}
		ChallengeUnlock unlock = Add<ChallengeUnlock>("UI/ChallengeClear/Companion");
		Set(unlock, "m_SitoImage", Add<Image>("UI/ChallengeClear/Companion"));
		// Six numbers, one for each companion.
		Set(unlock, "m_SitoNumbers", new int[] { 0, 10, 20, 30, 40, 50 });
		Btn("UI/ChallengeClear/Close", () => UIAssistant.main.ShowPage("LevelList"));
	}
}
