/*
 * Builds the play screen of a level: the session managers, the Field page with its top bar,
 * counters and booster buttons, the Pause and result pages, and the prefabs of blocks, effects,
 * chips and boosters. Every object is made or reused by path through the Add, Label and Btn
 * helpers, and Set writes named fields on the components. Prefabs go to ContentAssistant through
 * Content and sounds to AudioAssistant through Sounds, which use s_Content and s_Audio set in
 * BuildManagers, so BuildManagers has to run first. FieldLabels sits on "Session" and rewrites the
 * top bar and result scores every frame from SessionAssistant.main and LevelProfile.main.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>
	/// The board's managers, the Field page with its bars, counters and booster buttons, the result
	/// pages and the prefabs the board, the boosters and the tutorials take from ContentAssistant.
	/// The slots themselves are made by FieldAssistant when a level starts.
	/// </summary>
	static partial void BuildField()
	{
		// All four components land on the one "Session" object, since Add reuses an object found
		// at the same path.
		Add<SessionAssistant>("Session");
		Add<FieldAssistant>("Session");
		Add<ControlAssistant>("Session");
		Add<FieldLabels>("Session");
		BuildSitoAnimations();
		Go("TutorialCamera").AddComponent<Camera>();

		ONKPLightningManager lightning = Add<ONKPLightningManager>("Lightning");
		// The lightning prefab carries a SpriteRenderer and ONKPLightningObject.
		Set(lightning, "m_LightningObject", Prefab("LightningObject", typeof(SpriteRenderer), typeof(ONKPLightningObject)));
		Set(lightning, "m_MaxLightningCount", 5);

		BuildFieldPage();
		BuildResultPages();
		BuildBoardPrefabs();
	}

	static void BuildSitoAnimations()
	{
		SitoAnimationAssistant sito = Add<SitoAnimationAssistant>("Session");
		List<SitoAnimationAssistant.SitoAnimList> lists = new List<SitoAnimationAssistant.SitoAnimList>();
		List<Sprite> skills = new List<Sprite>();
		// Six colours, each with two animation frames and a skill sprite; for i = 2 that is
		// Sito2a, Sito2b and Skill2.
		for (int i = 0; i < 6; i++)
		{
			lists.Add(new SitoAnimationAssistant.SitoAnimList(new List<Sprite> { Blank("Sito" + i + "a"), Blank("Sito" + i + "b") }));
			skills.Add(Blank("Skill" + i));
		}
		Set(sito, "m_SitoList", lists);
		Set(sito, "m_SkillSito", skills);
	}

	static void BuildFieldPage()
	{
		const string portrait = "UI/Field/Portrait";
		Label(portrait + "/TopBar/Level");
		Label(portrait + "/TopBar/Target");
		Label(portrait + "/TopBar/Score");
		Go(portrait + "/TopBar/LimitTargetPosition");
		// The Moves and Time groups each get a LimitationMask listing a single Limitation.
		Set(Add<LimitationMask>(portrait + "/TopBar/Moves"), "visibleMask", new Limitation[] { Limitation.Moves });
		Label(portrait + "/TopBar/Moves/Count");
		Set(Add<LimitationMask>(portrait + "/TopBar/Time"), "visibleMask", new Limitation[] { Limitation.Time });
		Label(portrait + "/TopBar/Time/Count");

		ColorTargetBar bar = Add<ColorTargetBar>(portrait + "/TopBar/ColorTargetBar");
		Add<ModeMask>(portrait + "/TopBar/ColorTargetBar").visibleMask = new FieldTarget[] { FieldTarget.Color };
		// The items and counters arrays are parallel: entry i of each belongs to the child Color
		// i.
		Transform[] items = new Transform[6];
		Text[] counters = new Text[6];
		for (int i = 0; i < 6; i++)
		{
			items[i] = Add<Image>(portrait + "/TopBar/ColorTargetBar/Color" + i).transform;
			counters[i] = Label(portrait + "/TopBar/ColorTargetBar/Color" + i + "/Count");
		}
		bar.items = items;
		bar.counters = counters;
		Set(bar, "isDynamic", true);

		DuelTargetPanel duel = Add<DuelTargetPanel>(portrait + "/TopBar/Duel");
		duel.playerHead = Add<Image>(portrait + "/TopBar/Duel/Player");
		duel.aiHead = Add<Image>(portrait + "/TopBar/Duel/AI");
		duel.progressBar = Add<Image>(portrait + "/TopBar/Duel/Progress");
		duel.playerAngry = Blank("PlayerAngry");
		duel.playerNeutral = Blank("PlayerNeutral");
		duel.playerHappy = Blank("PlayerHappy");
		duel.aiAngry = Blank("AIAngry");
		duel.aiNeutral = Blank("AINeutral");
		duel.aiHappy = Blank("AIHappy");
		duel.aiSad = Blank("AISad");

		NyameCounter nyame = Add<NyameCounter>(portrait + "/NyameCounter");
		Add<Animator>(portrait + "/NyameCounter");
		Set(nyame, "m_NyameGaugeBack", Add<Image>(portrait + "/NyameCounter/GaugeBack"));
		Set(nyame, "m_NyameGauge", Add<Image>(portrait + "/NyameCounter/Gauge"));

		Add<Animation>(portrait + "/ComboFeedback");
		Label(portrait + "/ComboFeedback/Text");
		Add<ComboFeedback>(portrait + "/ComboFeedback");

		ActiveSkillControl skill = Add<ActiveSkillControl>(portrait + "/ActiveSkill");
		Add<Animator>(portrait + "/ActiveSkill");
		Set(skill, "m_SkillImages", Add<Image>(portrait + "/ActiveSkill/Image"));

		// The same pause button goes to CheckTutorialBooster through m_button.
		Button pause = Btn(portrait + "/StopButton/PauseButton", () => UIAssistant.main.ShowPage("Pause"));
		Set(Add<CheckTutorialBooster>(portrait + "/StopButton/PauseButton"), "m_button", pause);
		Page("Pause");
		Btn("UI/Pause/Resume", () => UIAssistant.main.ShowPage("Field"));

		string[] boosters = { "BoosterBomb", "BoosterHLine", "BoosterVLine", "BoosterPickUp", "BoosterColor", "BoosterRainbow" };
		for (int i = 0; i < boosters.Length; i++)
		{
			// Booster i sits on MUBooster(i+1) with item ID "salmon" + i; for i = 0 that is
			// MUBooster1, BoosterBomb and salmon0. The ItemCounter below gets the same ID, so it
			// counts that button's item.
			string path = portrait + "/BottomBar/BoosterPanel/BoosterGrid/MUBooster" + (i + 1);
			Btn(path);
			BoosterButton button = Add<BoosterButton>(path);
			Set(button, "m_ItemID", "salmon" + i);
			Set(button, "m_BoosterName", boosters[i]);
			// "CounterMask>0" is a plain object name in the path.
			Add<Text>(path + "/CounterBR/CounterMask>0/Text");
			Add<ItemCounter>(path + "/CounterBR/CounterMask>0/Text").itemID = "salmon" + i;
		}
	}

	static void BuildResultPages()
	{
		Page("YouWin");
		ResultDrink drink = Add<ResultDrink>("UI/YouWin/Drink");
		Animator anim = Add<Animator>("UI/YouWin/Drink");
		Image image = Add<Image>("UI/YouWin/Drink/Image");
		Set(drink, "m_Sprite", image);
		// The clip of ResultN grows the drink and fills it N times, a sound each time.
		System.Action[] shots = { drink.ResultShot1, drink.ResultShot2, drink.ResultShot3 };
		// Add returns the component already on "UI" when there is one, so every OnTrigger and
		// OnBool registration in these pages shares one AnimationEvents.
		AnimationEvents clips = Add<AnimationEvents>("UI");
		for (int n = 1; n <= 3; n++)
		{
			// Copied per pass because a for loop variable is shared by every lambda; without the
			// copy each trigger would see the final value 4.
			int stars = n;
			// For Result2, one second after the trigger the scale resets, then ChangeImage and
			// ResultShot1 run, then ChangeImage and ResultShot2.
			clips.OnTrigger(anim, "Result" + stars, 1.0f, () =>
			{
				image.transform.localScale = Vector3.one;
				for (int i = 0; i < stars; i++)
				{
					drink.ChangeImage();
					shots[i]();
				}
			});
		}
		// Four result images, numbered 0 to 3.
		Set(drink, "m_ResultImages", new Sprite[] { Blank("Result0"), Blank("Result1"), Blank("Result2"), Blank("Result3") });
		Set(drink, "m_ResultParticles", new ParticleSystem[] { Add<ParticleSystem>("UI/YouWin/Drink/Particle") });
		ResultReward reward = Add<ResultReward>("UI/YouWin/Reward");
		Set(reward, "m_Seed", ResultItemPrefab("ResultSeed"));
		Set(reward, "m_Life", ResultItemPrefab("ResultLife"));
		Add<Text>("UI/YouWin/Poko");
		Add<PokoCounter>("UI/YouWin/Poko");
		Add<Text>("UI/YouWin/Flower");
		Add<GetStar>("UI/YouWin/Flower");
		Label("UI/YouWin/Score");
		Btn("UI/YouWin/Next", () => UIAssistant.main.ShowPage("LevelList"));

		Page("YouLose");
		Label("UI/YouLose/Score");
		Btn("UI/YouLose/Retry", () =>
		{
			// Retry reloads through the cherry path when the current profile is a cherry level,
			// else through the normal level path.
			if (LevelProfile.main.cherry)
				Level.LoadCherry(LevelProfile.main.level);
			else
				Level.LoadLevel(LevelProfile.main.level);
		});
		Btn("UI/YouLose/Back", () => UIAssistant.main.ShowPage("LevelList"));
	}

	static GameObject ResultItemPrefab(string name)
	{
		ResultItem item = Add<ResultItem>("Prefabs/" + name);
		Set(item, "m_ItemText", Label("Prefabs/" + name + "/Count"));
		return Host.MakePrefab(item.gameObject);
	}

	/// <summary>
	/// Blocks, effects, the hand of the duel opponent, the chips' debug colours, the boosters and the
	/// tutorial waves.
	/// </summary>
	static void BuildBoardPrefabs()
	{
		// The one CherryChild prefab is shared by Apple (m_child) and Cherry (m_Cherry).
		GameObject cherryChild = Prefab("CherryChild", typeof(SpriteRenderer), typeof(Animation), typeof(CherryChild));
		// BlockCrushEffect has killAfterLifetime set, while the two tutorial waves do not.
		Content(Effect("BlockCrushEffect", true), Effect("TutorialWave", false), Effect("TutorialBigWave", false));

		Apple apple = Add<Apple>("Prefabs/Apple");
		Add<SpriteRenderer>("Prefabs/Apple");
		Add<Animation>("Prefabs/Apple");
		apple.addpoint = 3;
		apple.m_child = cherryChild;
		apple.sprites = new Sprite[] { Blank("Apple0"), Blank("Apple1"), Blank("Apple2") };
		// Names the BlockCrushEffect prefab registered with Content just above.
		apple.crush_effect = "BlockCrushEffect";
		apple.m_Canvas = Add<Canvas>("Prefabs/Apple/Canvas");
		Cherry cherry = Add<Cherry>("Prefabs/Cherry");
		Add<SpriteRenderer>("Prefabs/Cherry");
		Add<Animation>("Prefabs/Cherry");
		cherry.m_Cherry = cherryChild;
		cherry.m_AddCherry = 5;
		cherry.sprites = new Sprite[] { Blank("Cherry0"), Blank("Cherry1"), Blank("Cherry2") };
		cherry.crush_effect = "BlockCrushEffect";
		Content(Host.MakePrefab(apple.gameObject), Host.MakePrefab(cherry.gameObject));

		Add<Animation>("Prefabs/SimpleCrossMixEffect");
		foreach (string wave in new string[] { "WaveLeft", "WaveRight", "WaveTop", "WaveBottom" })
			Add<SpriteRenderer>("Prefabs/SimpleCrossMixEffect/" + wave);
		Content(Host.MakePrefab(Go("Prefabs/SimpleCrossMixEffect")));

		ActiveSkillPuzzle puzzle = Add<ActiveSkillPuzzle>("Prefabs/ActiveSkillPuzzle");
		Set(puzzle, "m_SpriteRenderer", Add<SpriteRenderer>("Prefabs/ActiveSkillPuzzle"));
		Content(Host.MakePrefab(puzzle.gameObject));

		TedsHand hand = Add<TedsHand>("Prefabs/TedsHand");
		hand.hand = Add<Animation>("Prefabs/TedsHand/Hand");
		Content(Host.MakePrefab(hand.gameObject));

		for (int i = 0; i < 6; i++)
		{
			// Chips SimpleChip0 to SimpleChip5, each with its colour number in m_CharaNumber.
			GameObject chip = Prefab("SimpleChip" + i, typeof(SpriteRenderer), typeof(DebugPuzzleColor));
			Set(chip.GetComponent<DebugPuzzleColor>(), "m_CharaNumber", i);
			Content(chip);
		}

		// Seven booster prefabs, one more than the six buttons: BoosterLightning has no button.
		// Each is named after its type, so BoosterBomb sits at Prefabs/BoosterBomb with its spoon
		// Animation at Prefabs/BoosterBomb/Spoon.
		foreach (System.Type type in new System.Type[] { typeof(BoosterBomb), typeof(BoosterHLine), typeof(BoosterVLine),
			typeof(BoosterPickUp), typeof(BoosterColor), typeof(BoosterRainbow), typeof(BoosterLightning) })
		{
			Component booster = Go("Prefabs/" + type.Name).AddComponent(type);
			Set(booster, "spoon", Add<Animation>("Prefabs/" + type.Name + "/Spoon"));
			Content(Host.MakePrefab(booster.gameObject));
		}
		// Sounds adds only the names that are not registered yet.
		Sounds("BombCrush", "ColorBombCrush", "SalmonUpa", "SalmonNamake");
	}

	static GameObject Effect(string name, bool timed)
	{
		ParticleSystem particles = Add<ParticleSystem>("Prefabs/" + name);
		// Both the duration and the particle lifetime are 0.3 seconds.
		particles.duration = 0.3f;
		particles.startLifetime = 0.3f;
		Add<SpriteRenderer>("Prefabs/" + name);
		Add<ParticleEffect>("Prefabs/" + name).killAfterLifetime = timed;
		return Host.MakePrefab(particles.gameObject);
	}

	/// <summary>
	/// The texts of the Field page and of the result pages that follow the session.
	/// </summary>
	class FieldLabels : MonoBehaviour
	{
		const string TOP = "UI/Field/Portrait/TopBar/";

		void Update()
		{
			SessionAssistant session = SessionAssistant.main;
			LevelProfile level = LevelProfile.main;
			// Nothing is written before a session exists or while there is no level profile;
			// !session uses Unity's check for destroyed objects.
			if (!session || level == null)
				return;
			Show(TOP + "Level", (level.cherry ? "Cherry " : "Level ") + level.level);
			// When the target is None the first-star score is appended, so a score of 1500 shows
			// "Target None 1500".
			Show(TOP + "Target", "Target " + level.target + (level.target == FieldTarget.None ? " " + level.firstStarScore : ""));
			Show(TOP + "Score", "Score " + session.score);
			Show(TOP + "Moves/Count", "Moves " + session.movesCount);
			// Rounds up, so 12.2 seconds left shows 13.
			Show(TOP + "Time/Count", "Time " + Mathf.CeilToInt(session.timeLeft));
			Show("UI/YouWin/Score", "Score " + session.score + "  Stars " + session.stars);
			Show("UI/YouLose/Score", "Score " + session.score);
		}

		static void Show(string path, string text)
		{
			GameObject label = Host.Find(path);
			// Paths that are not found are skipped; a found object must carry a Text.
			if (label)
				label.GetComponent<Text>().text = text;
		}
	}
}
