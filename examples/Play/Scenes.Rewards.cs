/*
 * Adds the reward features to the scene built by the other Scenes parts. BuildRewards registers
 * sounds and then calls five builders in turn, and each one adds its assistant under "Rewards" or
 * on a page and puts its button on LevelList. Each builder wires components by path through the
 * shared Add, Go, Btn, Label, Page and Set helpers. BuildBonuses looks up "UI/RewardTreasure" and
 * "Map" with Host.Find, so both must exist before BuildRewards runs.
 */
using System.Collections.Generic;
using AutoLocalization;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>
	/// The fortune draw with the Amida under the map, the reward pages (roulette, time bonus, start
	/// bonus, life, prayer share, bonus stage) and the companion lottery with its list. Their
	/// assistants sit on "Rewards"; the LevelList page has a button for each.
	/// </summary>
	static partial void BuildRewards()
	{
		// Sounds skips a name already in AudioAssistant.sounds, so names that BuildManagers also
		// registers are not added a second time.
		Sounds("VoiceSuperLucky", "VoiceLittleLucky", "VoiceBat", "SalmonFanfare", "KawausoVoice", "KameVoice",
			"UsagiVoice", "AxolotlVoice", "HamsterVoice", "NamakemonoVoice", "Buy");

		BuildFortune();
		BuildSalmon();
		BuildRoulette();
		BuildLife();
		BuildBonuses();
	}

	/// <summary>The ad of the player's language, for buttons that set a reward and then play it.</summary>
	static void ShowAd()
	{
		// Japanese players get the Maio ad and every other language gets the Unity rewarded ad.
		// The buttons call this after their reward method.
		if (LocalizationData.Entity.CurrentLanguage == AvailableLanguage.Japanese)
		{
			Object.FindObjectOfType<MaioInitializer>().ShowMaio();
		}
		else
		{
			Object.FindObjectOfType<UnityAdManager>().ShowRewardedAd();
		}
	}

	/// <summary>
	/// Makes the object a 2D trigger area of the given size in local units.
	/// </summary>
	static BoxCollider2D Trigger(GameObject go, float width, float height)
	{
		BoxCollider2D box = go.AddComponent<BoxCollider2D>();
		box.size = new Vector2(width, height);
		box.isTrigger = true;
		return box;
	}

	static ImageLocalizer Localized(string path, string sprite)
	{
		ImageLocalizer localizer = Add<ImageLocalizer>(path);
		// Adds one sprite per language, named by joining the two, e.g. "SuperLucky" gives
		// "SuperLuckyEnglish" and "SuperLuckyJapanese".
		foreach (AvailableLanguage language in new[] { AvailableLanguage.English, AvailableLanguage.Japanese })
		{
			localizer.sprites.Add(new ImageLocalizer.LocalizedSprite { language = language, sprite = Blank(sprite + language) });
		}
		return localizer;
	}

	/// <summary>
	/// LevelList's button asks, the Fortune page shows the Amida (world objects below the map,
	/// awake from the start so they are built before the first draw) and AmidaResult the draw.
	/// </summary>
	static void BuildFortune()
	{
		FortuneAssistant fortune = Add<FortuneAssistant>("Rewards");
		fortune.m_BackGround = Blank("FortuneBackground");
		fortune.m_FortuneButton = Btn("UI/LevelList/FortuneButton", () => FortuneAssistant.main.EnterFortunePrompt());

		Notice("FortunePrompt", "Draw today's fortune?");
		Btn("UI/FortunePrompt/Yes", () => FortuneAssistant.main.EnterFortune());

		AmidaObject amida = Add<AmidaObject>("Amida");
		// The map's y = -27 places the Amida below it in world space.
		amida.transform.position = new Vector3(0, -27f, 0);
		AmidaCharacter character = Add<AmidaCharacter>("Prefabs/AmidaCharacter");
		Add<SpriteRenderer>("Prefabs/AmidaCharacter");
		// Six character sprites, one per goal column.
		Set(character, "m_Characters", Blanks("AmidaSito", 6));
		Trigger(character.gameObject, 0.2f, 0.2f);

		// A row holds a rung between each two neighbouring columns; AmidaPoint puts its switch
		// points 9 local units out, so a rung is scaled to one column's width.
		GameObject switchPoint = Go("Prefabs/SwitchPoint");
		switchPoint.AddComponent<SwitchPoint>();
		switchPoint.tag = "SwitchPoint";
		// The 18 offsets the rung's x scale of 1/18, so the box measures 0.2 wide under a rung,
		// the same as the character's box.
		Trigger(switchPoint, 0.2f * 18f, 0.2f);
		Host.MakePrefab(switchPoint);
		AmidaCreate row = Add<AmidaCreate>("Prefabs/AmidaRow");
		for (int i = 0; i < 5; i++)
		{
			AmidaPoint rung = Add<AmidaPoint>("Prefabs/AmidaRow/Rung" + i);
			Add<SpriteRenderer>("Prefabs/AmidaRow/Rung" + i);
			// The five rungs sit at x = -2 through 2, each halfway between two goals. For example,
			// rung 0 at -2 lies between goal 0 at -2.5 and goal 1 at -1.5.
			rung.transform.localPosition = new Vector3(-2f + i, 0, 0);
			rung.transform.localScale = new Vector3(1f / 18f, 1f, 1f);
			Set(rung, "m_SwitchPoint", switchPoint);
		}
		Set(amida, "m_AmidaCharacter", Host.MakePrefab(character.gameObject));
		Set(amida, "m_AmidaCreate", Host.MakePrefab(row.gameObject));
		Set(amida, "m_AmidaPickObject", Host.MakePrefab(Add<SpriteRenderer>("Prefabs/AmidaPick").gameObject));
		Set(amida, "m_AmidaGoolParent", Go("Amida/Goals"));
		for (int i = 0; i < 6; i++)
		{
			string path = "Amida/Goals/Goal" + i;
			Add<SpriteRenderer>(path);
			Localized(path, "SuperLucky");
			Set(Add<AmidaGool>(path), "m_GoolSprites", Blanks("Goal", 6));
			GameObject goal = Go(path);
			goal.tag = "GoolObject";
			// The six goals sit at x = -2.5 through 2.5, one unit apart, and 1.2 below the rows.
			goal.transform.localPosition = new Vector3(-2.5f + i, -1.2f, 0);
			Trigger(goal, 0.5f, 0.5f);
		}

		AmidaControl control = Page("Fortune").AddComponent<AmidaControl>();
		Set(control, "m_AmidaObject", amida.gameObject);
		Set(control, "m_AmidaController", Go("UI/Fortune/Controller"));
		Set(control, "m_CloseButton", Btn("UI/Fortune/Close", () => UIAssistant.main.ShowPage("LevelList")).gameObject);
		Btn("UI/Fortune/Controller/Left", amida.PreviousPick);
		Btn("UI/Fortune/Controller/Right", amida.NextPick);
		// Start runs all characters and then hides the left and right controller, so the pick
		// can't change mid-run.
		Btn("UI/Fortune/Controller/Start", () =>
		{
			amida.PlayAllAmidaChara();
			control.SwitchAmidaController(false);
		});

		AmidaResult result = Page("AmidaResult").AddComponent<AmidaResult>();
		Set(result, "m_FortuneRankImage", Add<Image>("UI/AmidaResult/Rank"));
		result.m_Ilocal = Localized("UI/AmidaResult/Rank", "SuperLucky");
		Set(result, "m_AmidaPickCharaImage", Add<Image>("UI/AmidaResult/Sito"));
		Set(result, "m_FortuneDay", Label("UI/AmidaResult/Day"));
		Set(result, "m_FortuneItem", Label("UI/AmidaResult/Item"));
		Set(result, "m_FortuneEffect", Label("UI/AmidaResult/Comment"));
		Set(result, "m_Scrollbar", Add<Scrollbar>("UI/AmidaResult/Scrollbar"));
		Set(result, "m_RankSprite", Blanks("Rank", 6));
		Set(result, "m_SitoSprite", Blanks("AmidaSito", 6));
		Btn("UI/AmidaResult/Share", result.SNSTransmission);
		Btn("UI/AmidaResult/Close", () => UIAssistant.main.ShowPage("LevelList"));
	}

	/// <summary>
	/// The lottery page with its seed counters, the list of companions owned, and a companion's
	/// page. The drawn companion shows on RewardObject until Close.
	/// </summary>
	static void BuildSalmon()
	{
		SalmonAssistant salmon = Add<SalmonAssistant>("Rewards");
		salmon.m_BackGround = Blank("SalmonBackground");
		List<SalmonAssistant.SitoList> sprites = new List<SalmonAssistant.SitoList>();
		for (int i = 0; i < 6; i++)
		{
			// Each of the six companions gets a list of two blank sprites.
			sprites.Add(new SalmonAssistant.SitoList(new List<Sprite>(Blanks("Salmon" + i + "_", 2))));
		}
		Set(salmon, "m_SitoList", sprites);
		// Both arrays have six entries, one per companion in m_SitoList. The percent values rise
		// to 100.
		salmon.SalmonPercent = new int[] { 30, 55, 75, 88, 96, 100 };
		salmon.SalmonConditions = new int[] { 1, 10, 20, 30, 40, 50 };
		Btn("UI/LevelList/SalmonButton", salmon.EnterSalmon);
		Notice("LevelCheck", "Clear level 1 to meet the companions.");

		Page("Salmon");
		SalmonAnimControl anim = Add<SalmonAnimControl>("UI/Salmon/Anim");
		Add<Animator>("UI/Salmon/Anim");
		Add<Image>("UI/Salmon/Anim/SalmonMonster");
		RewardObject reward = Add<RewardObject>("Rewards/RewardObject");
		Add<Animator>("Rewards/RewardObject");
		Set(reward, "m_Image", Add<Image>("Rewards/RewardObject/Item"));
		Set(reward, "m_CircleEffect", Add<SpriteRenderer>("Rewards/RewardObject/Circle"));
		Set(reward, "m_ItemName", Label("Rewards/RewardObject/Name"));
		Set(reward, "m_ItemEffect", Label("Rewards/RewardObject/Effect"));
		// Host.Find locates the SalmonMonster image, which Add creates a few lines above, so that
		// Add has to run first.
		Set(reward, "m_targetTransform", Host.Find("UI/Salmon/Anim/SalmonMonster").transform);
		Set(anim, "m_SalmonButton", Btn("UI/Salmon/Lottery", salmon.Lottery).gameObject);
		Set(anim, "m_SalmonListButton", Btn("UI/Salmon/ListButton", () => UIAssistant.main.ShowPage("SalmonList")).gameObject);
		// Close ends the lottery animation and also hides the drawn companion on RewardObject.
		Btn("UI/Salmon/Anim/Close", () =>
		{
			anim.SalmonClose();
			reward.AnimSwitch(false);
		});
		SalmonCounter counter = Add<SalmonCounter>("UI/Salmon/Counter");
		Set(counter, "m_CounterBackImage", Add<Image>("UI/Salmon/Counter"));
		Set(counter, "m_CounterText", Label("UI/Salmon/Counter/Text"));
		Add<Text>("UI/Salmon/AtCounter");
		Add<SalmonAtCounter>("UI/Salmon/AtCounter");
		Btn("UI/Salmon/Close", salmon.BackLevelMenu);

		SalmonList list = Page("SalmonList").AddComponent<SalmonList>();
		Text[] counts = new Text[6];
		for (int i = 0; i < 6; i++)
		{
			// Copies i because the lambdas share the for-loop variable. Without the copy, every
			// button would call SetSalmon(6).
			int number = i;
			counts[i] = Label("UI/SalmonList/Sito" + i + "/Count");
			Btn("UI/SalmonList/Sito" + i, () =>
			{
				SalmonAssistant.main.SetSalmon(number);
				UIAssistant.main.ShowPage("SalmonInfo");
			});
		}
		Set(list, "m_SalmonTexts", counts);
		BackButton("UI/SalmonList/Close");

		SalmonInfomation info = Page("SalmonInfo").AddComponent<SalmonInfomation>();
		Set(info, "m_SalmonName", Label("UI/SalmonInfo/Name"));
		Set(info, "m_SalmonInfomation", Label("UI/SalmonInfo/Detail"));
		Set(info, "m_SitoImage", Add<Image>("UI/SalmonInfo/Sito"));
		Set(info, "m_SitoSprite", Blanks("SalmonInfo", 6));
		BackButton("UI/SalmonInfo/Close");
	}

	/// <summary>One wheel, spun for five crowns or for an ad while the day's ad spins last.</summary>
	static void BuildRoulette()
	{
		Btn("UI/LevelList/RouletteButton", () => UIAssistant.main.ShowPage("Roulette"));
		Page("Roulette");
		SpinWheel wheel = Add<SpinWheel>("UI/Roulette/Wheel");
		Add<Image>("UI/Roulette/Wheel");
		Set(Add<Reward_Circle>("UI/Roulette/Circle"), "m_RotateSpeed", 1f);
		// items and amounts are parallel arrays, so slot 2 is 300 seeds and slot 5 is 3 crowns.
		string[] items = { "seed", "crown", "seed", "life", "seed", "crown" };
		int[] amounts = { 100, 1, 300, 1, 500, 3 };
		SpinWheel.Prize[] prizes = new SpinWheel.Prize[items.Length];
		for (int i = 0; i < prizes.Length; i++)
		{
			prizes[i] = new SpinWheel.Prize { itemID = items[i], count = amounts[i], sprite = Blank("Prize" + i) };
		}
		Set(wheel, "m_Prizes", prizes);

		// The crown wheel is marked with m_IsCrown and plays no ad.
		RewardRoulette crown = Add<RewardRoulette>("UI/Roulette/Crown");
		crown.m_IsCrown = true;
		Set(crown, "m_MovieButton", Btn("UI/Roulette/Crown", crown.PlayRoulette));
		Set(crown, "m_Spin", wheel);
		RewardRoulette movie = Add<RewardRoulette>("UI/Roulette/Movie");
		// The ad wheel starts its spin first and then shows the ad.
		Set(movie, "m_MovieButton", Btn("UI/Roulette/Movie", () =>
		{
			movie.PlayRoulette();
			ShowAd();
		}));
		Add<RewardVideoButton>("UI/Roulette/Movie");
		Set(movie, "m_MovieCounter", Label("UI/Roulette/Movie/Count"));
		Set(movie, "m_Spin", wheel);
		// Both roulettes share the one wheel.
		Set(wheel, "m_Roulettes", new RewardRoulette[] { crown, movie });
		BackButton("UI/Roulette/Close");
		Notice("NotCrown", "Not enough crowns.");
	}

	/// <summary>The HUD's life button opens the life page when no life is left: a life for ten crowns or an ad.</summary>
	static void BuildLife()
	{
		CallLife call = Add<CallLife>("UI/HUD/LifeButton");
		Btn("UI/HUD/LifeButton", call.CheckLife);
		RewardLife life = Page("NotEnoughLifes").AddComponent<RewardLife>();
		// The life is added before the ad is shown.
		Set(life, "m_MovieButton", Btn("UI/NotEnoughLifes/Movie", () =>
		{
			life.AddLife();
			ShowAd();
		}));
		Add<RewardVideoButton>("UI/NotEnoughLifes/Movie");
		Set(life, "m_MovieCounter", Label("UI/NotEnoughLifes/Movie/Count"));
		Btn("UI/NotEnoughLifes/Crown", life.BuyCrownAddLife);
		BackButton("UI/NotEnoughLifes/Close");
	}

	/// <summary>
	/// The start bonus, the time bonus badge on LevelList (opens the treasure), the prayer share
	/// page, and a bonus companion beside each cherry node of the map with its treasure page.
	/// </summary>
	static void BuildBonuses()
	{
		Add<RewardStartBonus>("Rewards");

		TimeRewardBonus time = Add<TimeRewardBonus>("UI/LevelList/TimeBonus");
		// Needs the RewardTreasure page and its component to be built before this call, or
		// GetComponent runs on a null result.
		Set(time, "m_RewardTreasure", Host.Find("UI/RewardTreasure").GetComponent<RewardTreasure>());
		Set(time, "m_RewardImage", Go("UI/LevelList/TimeBonus/Badge"));
		// The badge sets the time bonus first, so the treasure page shows it when it opens.
		Set(time, "m_button", Btn("UI/LevelList/TimeBonus/Badge", () =>
		{
			time.SetTimeBonus();
			UIAssistant.main.ShowPage("RewardTreasure");
		}));

		Notice("Kitou", "Share your prayer for a crown.");
		Add<KitouReward>("UI/Kitou");
		Btn("UI/Kitou/Share", () => SNSAssistant.main.KitouShare());
		Btn("UI/LevelList/KitouButton", () => UIAssistant.main.ShowPage("Kitou"));

		Set(Add<RewardBonusStageAssistant>("Rewards"), "m_BonusSitoSprites", Blanks("BonusSito", 3));
		Notice("RewardBonusStage", "A companion brought a present!");
		// The bonus stage has its own RewardTreasure, separate from the one on the page that the
		// time bonus opens.
		RewardTreasure treasure = Add<RewardTreasure>("UI/RewardBonusStage");
		Btn("UI/RewardBonusStage/Open", treasure.GetReward);
		GameObject map = Host.Find("Map");
		// BonusSitoCheck calls CheckLevel on each BonusSito 1.5 seconds after the map is enabled.
		map.AddComponent<BonusSitoCheck>();
		// true includes inactive locations, so every map node gets a companion, including nodes
		// that are hidden at build time.
		foreach (MapLocation location in map.GetComponentsInChildren<MapLocation>(true))
		{
			string path = Host.PathOf(location.gameObject) + "/BonusSito";
			BonusSito sito = Add<BonusSito>(path);
			// Each location needs a "Cherry" child. The companion sits 1.5 above it and 1 unit
			// nearer the camera, which is at z = -10.
			sito.transform.position = Host.Find(Host.PathOf(location.gameObject) + "/Cherry").transform.position + new Vector3(0, 1.5f, -1f);
			// UnlockLevel takes the location's stage number.
			Set(sito, "UnlockLevel", location.stage);
			Set(sito, "m_Sprite", Add<SpriteRenderer>(path));
			Set(sito, "m_BoxCollider2D", Add<BoxCollider2D>(path));
		}
	}
}
