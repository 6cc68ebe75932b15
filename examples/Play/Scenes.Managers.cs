using System.Collections.Generic;
using AutoLocalization;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	static ContentAssistant s_Content;
	static AudioAssistant s_Audio;
	static readonly AvailableLanguage[] s_Languages = { AvailableLanguage.English, AvailableLanguage.Japanese };

	/// <summary>The page "UI/name" with its CPanel, hidden until UIAssistant.ShowPage shows it.</summary>
	public static GameObject Page(string name)
	{
		GameObject page = Go("UI/" + name, false);
		if (page.GetComponent<CPanel>() == null)
		{
			page.AddComponent<CPanel>();
		}
		return page;
	}

	/// <summary>Registers prefabs that ContentAssistant.GetItem hands out by their names.</summary>
	public static void Content(params GameObject[] prefabs)
	{
		s_Content.cItems.AddRange(prefabs);
	}

	/// <summary>Blank clips for AudioAssistant.Shot, by name.</summary>
	public static void Sounds(params string[] names)
	{
		foreach (string name in names)
		{
			if (!s_Audio.sounds.Exists(x => x.name == name)) s_Audio.sounds.Add(Clip(name));
		}
	}

	/// <summary>Blank clips for AudioAssistant.PlayMusic, by name.</summary>
	public static void Music(params string[] names)
	{
		foreach (string name in names)
		{
			if (!s_Audio.tracks.Exists(x => x.name == name)) s_Audio.tracks.Add(Clip(name));
		}
	}

	static AudioClip Clip(string name)
	{
		return AudioClip.Create(name, 44100, 1, 44100, false);
	}

	static Sprite Blank(string name)
	{
		Sprite sprite = new Sprite();
		sprite.name = name;
		return sprite;
	}

	static Button BackButton(string path)
	{
		return Btn(path, () => UIAssistant.main.Back());
	}

	/// <summary>
	/// The managers, the camera, the UI root with its HUD, and the pages of the login bonus, the
	/// message box, the options and the loading screen. The scene opens on LevelList.
	/// </summary>
	static partial void BuildManagers()
	{
		// LocalizeSelect comes first: its Start sets the language before the others' Start read it.
		Add<LocalizeSelect>("Managers");
		Add<ProfileAssistant>("Managers");
		Add<DateTimeAssistant>("Managers");
		s_Content = Add<ContentAssistant>("Managers");
		s_Audio = Add<AudioAssistant>("Managers");
		ProjectParameters parameters = Add<ProjectParameters>("Managers");
		LocalizationAssistant localization = Add<LocalizationAssistant>("Managers");
		localization.languages = new List<AvailableLanguage>(s_Languages);
		Add<UserAnalyze>("Managers");
		Add<BerryStoreAssistant>("Managers");
		Add<UnityAdManager>("Managers");
		Add<MaioInitializer>("Managers");
		Add<LoginAssistant>("Managers");
		MessageAssistant messages = Add<MessageAssistant>("Managers");
		messages.m_ItemSprites = new Sprite[] { Blank("Pon"), Blank("Crown"), Blank("Treasure") };

		string[] voices = { "VoiceUwao", "VoiceOnyankopon", "VoiceIinya", "VoiceSugoi" };
		for (int i = 0; i < voices.Length; i++)
		{
			ComboFeedback.Feedback feedback = new ComboFeedback.Feedback();
			feedback.text = (i + 1).ToString();
			feedback.audioClipName = voices[i];
			parameters.feedbacks.Add(feedback);
		}
		Sounds(voices);
		Sounds("AxolotlVoice", "BlockCrush", "BlockHit", "Buy", "CrossBombCrush", "HamsterVoice", "KameVoice",
			"KawausoVoice", "NamakemonoVoice", "Result1", "Result2", "Result3", "SalmonFanfare", "SalmonHamster",
			"SalmonKame", "SalmonKawauso", "SalmonUsagi", "Thunder", "UsagiVoice", "VoiceBat", "VoiceLittleLucky",
			"VoiceSuperLucky", "VoiceThunder", "Transition");
		Music("Map", "Puzzle", "YouWin");

		GameObject cam = Go("Main Camera");
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0, 0, -10);
		cam.AddComponent<Camera>();
		cam.AddComponent<GameCamera>();

		Live2DAssistant live2d = Add<Live2DAssistant>("Live2D");
		Add<Animator>("Live2D/OnyankoPon");
		live2d.m_Live2DCharacters = new GameObject[] { Add<SimpleModel>("Live2D/OnyankoPon").gameObject };

		Add<Canvas>("UI");
		Add<UIAssistant>("UI");
		BuildHud();
		BuildLoginBonus();
		BuildMessagePages(messages);
		BuildOption();

		Page("LevelList");
		Set(Add<BGMChangeer>("UI/LevelList/BGM"), "m_PlayBGM", "Map");
		Set(Add<BGMChangeer>("UI/Field/BGM"), "m_PlayBGM", "Puzzle");
		Page("Field");
		Add<StopBgm>("UI/YouWin/Music");
		Page("YouWin");
		Page("Loading");
		Set(Add<TransitionSE>("UI/Loading/SE"), "m_SE", new string[] { "Transition" });
	}

	/// <summary>Always shown: the item counters and the buttons to the message box and the options.</summary>
	static void BuildHud()
	{
		foreach (string item in new string[] { "seed", "crown", "life" })
		{
			Add<Text>("UI/HUD/" + item);
			Add<ItemCounter>("UI/HUD/" + item).itemID = item;
		}
		Btn("UI/HUD/MessageButton", () => MessageAssistant.main.EnterMessageBox());
		MessageInform inform = Add<MessageInform>("UI/HUD/MessageButton/Inform");
		Set(inform, "m_Icon", Add<Image>("UI/HUD/MessageButton/Inform"));
		Set(inform, "m_Text", Label("UI/HUD/MessageButton/Inform/Count"));
		Btn("UI/HUD/OptionButton", () => UIAssistant.main.ShowPage("Option"));
	}

	/// <summary>Seven day marks, direct children of the panel in day order, and the next-bonus timer.</summary>
	static void BuildLoginBonus()
	{
		LoginPanel panel = Page("LoginBonusPanel").AddComponent<LoginPanel>();
		for (int day = 1; day <= 7; day++)
		{
			string path = "UI/LoginBonusPanel/Day" + day;
			LoginBonusItem item = Add<LoginBonusItem>(path);
			Label(path + "/Text", "Day " + day);
			Set(item, "m_CheckIcon", Go(path + "/Check", false));
			Set(item, "m_CircleEffect", Go(path + "/Circle", false));
		}
		Set(panel, "m_NextTimer", Label("UI/LoginBonusPanel/NextTimer"));
		BackButton("UI/LoginBonusPanel/Close");
	}

	static void BuildMessagePages(MessageAssistant messages)
	{
		Page("MessageBox");
		MessageParent list = Add<MessageParent>("UI/MessageBox/List");
		Set(list, "m_MessageObject", RowPrefab());
		messages.m_MessageParent = list;
		Btn("UI/MessageBox/GetAll", () => MessageAssistant.main.AllReceiveItem());
		BackButton("UI/MessageBox/Close");

		Page("MessageWindow");
		MessageWindow window = Add<MessageWindow>("UI/MessageWindow/Window");
		Set(window, "m_MessageObject", WindowRowPrefab());
		Btn("UI/MessageWindow/Close", () =>
		{
			window.Reset();
			UIAssistant.main.Back();
		});

		RewardTreasure treasure = Page("RewardTreasure").AddComponent<RewardTreasure>();
		Btn("UI/RewardTreasure/Open", treasure.GetReward);
		BackButton("UI/RewardTreasure/Close");
	}

	/// <summary>A message box row: item image, text and the receive button.</summary>
	static GameObject RowPrefab()
	{
		MessageObject row = Add<MessageObject>("Prefabs/MessageObject");
		Set(row, "m_ItemImage", Add<Image>("Prefabs/MessageObject/Icon"));
		Set(row, "m_ItemGetMessage", Label("Prefabs/MessageObject/Text"));
		Set(row, "m_Confirmbutton", Btn("Prefabs/MessageObject/Receive"));
		return Host.MakePrefab(row.gameObject);
	}

	/// <summary>A line of the message window: item image and text.</summary>
	static GameObject WindowRowPrefab()
	{
		MessageWindowObject row = Add<MessageWindowObject>("Prefabs/MessageWindowObject");
		Set(row, "m_Image", Add<Image>("Prefabs/MessageWindowObject/Icon"));
		Set(row, "m_Text", Label("Prefabs/MessageWindowObject/Text"));
		return Host.MakePrefab(row.gameObject);
	}

	/// <summary>Music and sound toggles and the language menu.</summary>
	static void BuildOption()
	{
		Page("Option");
		foreach (string part in new string[] { "Music", "Sound" })
		{
			Toggle toggle = Add<Toggle>("UI/Option/" + part);
			OptionSound sound = Add<OptionSound>("UI/Option/" + part);
			Set(sound, part == "Music" ? "m_SetBGM" : "m_SetSE", true);
			toggle.onValueChanged.AddListener(on => sound.ToggleUpdate());
			Label("UI/Option/" + part + "/Label", part);
		}
		Dropdown menu = Add<Dropdown>("UI/Option/Language");
		menu.captionText = Label("UI/Option/Language/Label");
		// The menu's list: one item per language, in the order of LocalizationAssistant.languages.
		for (int i = 0; i < s_Languages.Length; i++)
		{
			int index = i;
			Btn("UI/Option/Language/List/" + s_Languages[i], () => menu.value = index);
			Label("UI/Option/Language/List/" + s_Languages[i] + "/Text", s_Languages[i].ToString());
		}
		Add<LanguagesDropdownMenu>("UI/Option/Language");
		BackButton("UI/Option/Close");
	}
}
