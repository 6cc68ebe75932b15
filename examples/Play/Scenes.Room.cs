using Room;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	public static readonly string[] ROOM_TYPES = { "Cup", "Table", "Carpet" };

	/// <summary>
	/// The room: its managers with the catalogue, the icon on the map that enters it, the Room page
	/// with one RoomObject and one button per object type, the item window with its confirmation part,
	/// the ItemFrame prefab, the room tutorial, and the NotPoko page.
	/// </summary>
	static partial void BuildRoom()
	{
		Add<RoomAssistant>("RoomAssistants");
		Add<RoomTutoriAssistant>("RoomAssistants");
		RoomItemPowerAssistant power = Add<RoomItemPowerAssistant>("RoomAssistants");
		Set(power, "m_moveCount", new int[] { 1, 2, 3, 4, 5 });
		Set(power, "m_score", new int[] { 100, 200, 300, 400, 500 });
		RoomItemContainer container = Add<RoomItemContainer>("RoomAssistants");
		Set(container, "m_roomItemData", Resources.Load<TextAsset>("RoomItemData"));
		Set(container, "assetBundleManager", Add<AssetBundleManager>("RoomAssistants"));
		Add<ItemFrameContainer>("RoomAssistants");

		RoomIcon icon = Add<RoomIcon>("UI/LevelList/RoomIcon");
		Add<Animation>("UI/LevelList/RoomIcon");
		Set(icon, "m_images", new Image[] { Add<Image>("UI/LevelList/RoomIcon") });
		Set(icon, "m_button", Btn("UI/LevelList/RoomIcon", icon.OnClick));
		Set(icon, "m_tutorialAnim", Add<Animator>("UI/LevelList/RoomIcon/Tutorial"));
		Label("UI/LevelList/RoomIcon/NewText", "New");

		Page("Room");
		BackButton("UI/Room/Close");
		RoomVoiceManager voices = Add<RoomVoiceManager>("UI/Room");
		Set(voices, "m_seNames", new string[] { "VoiceOnyankopon", "VoiceIinya", "VoiceSugoi" });
		Set(voices, "m_playVoiceTime", 10f);
		Set(Add<RoomOnkp>("UI/Room/Onkp"), "m_roomOnkpImage", new Image[] { Add<Image>("UI/Room/Onkp/Dress1"), Add<Image>("UI/Room/Onkp/Dress2") });
		Btn("UI/Room/BuyErrorWindow/Close", Window("UI/Room/BuyErrorWindow").Play);

		ScrollItemWindow items = Add<ScrollItemWindow>("UI/Room/ItemWindow");
		RoomWindow itemWindow = Window("UI/Room/ItemWindow");
		Set(items, "m_frameParent", Add<RectTransform>("UI/Room/ItemWindow/Frames"));
		Add<Scrollbar>("UI/Room/ItemWindow/Scrollbar");
		Btn("UI/Room/ItemWindow/Cancel", items.Cancel);
		GameObject confirm = Confirmation(itemWindow);
		ItemFramePrefab(confirm);

		Set(container, "m_roomObjectManager", Add<RoomObjectManager>("UI/Room/RoomObjects"));
		Add<RoomObjectButtonManager>("UI/Room/Buttons");
		RoomObjectButton cup = null;
		foreach (string type in ROOM_TYPES)
		{
			RoomObject roomObject = Add<RoomObject>("UI/Room/RoomObjects/" + type);
			Set(roomObject, "m_type", type);
			Add<Image>("UI/Room/RoomObjects/" + type);
			RoomObjectButton button = Add<RoomObjectButton>("UI/Room/Buttons/" + type + "Button");
			Set(button, "m_roomObject", roomObject);
			Set(button, "m_scrollItemWindow", items);
			Btn("UI/Room/Buttons/" + type + "Button", button.Play).onClick.AddListener(() => Refresh(confirm));
			cup = cup ?? button;
		}

		RoomTutorial tutorial = Add<RoomTutorial>("UI/Room/Tutorial");
		Set(tutorial, "m_animName", new string[] { "RT_1", "RT_2", "RT_3" });
		Set(tutorial, "m_animator", Add<Animator>("UI/Room/Tutorial"));
		RT_1 step = Add<RT_1>("UI/Room/Tutorial/RT_1");
		Set(step, "m_button", cup);
		Btn("UI/Room/Tutorial/RT_1", step.OnClick).onClick.AddListener(() => Refresh(confirm));

		Page("NotPoko");
		Label("UI/NotPoko/Message", "Not enough seeds.");
		BackButton("UI/NotPoko/Close");
	}

	/// <summary>A window that RoomWindow moves between its Wait, Show and Hide states.</summary>
	static RoomWindow Window(string path)
	{
		Add<Animator>(path);
		RoomWindow window = Add<RoomWindow>(path);
		Set(window, "m_wait", "Wait");
		Set(window, "m_show", "Show");
		Set(window, "m_hide", "Hide");
		return window;
	}

	// The parts that show the chosen item read it when enabled.
	static void Refresh(GameObject part)
	{
		part.SetActive(false);
		part.SetActive(true);
	}

	/// <summary>The chosen item's name, description, image and price, and OK that buys or places it.</summary>
	static GameObject Confirmation(RoomWindow itemWindow)
	{
		string path = "UI/Room/ItemWindow/Confirm";
		Add<ConfirmationWindow>(path);
		Add<RoomItemName>(path + "/Name");
		Label(path + "/Name/Text");
		Add<RoomItemDescription>(path + "/Description");
		Label(path + "/Description/Text");
		MenuItem item = Add<MenuItem>(path + "/Item");
		Add<Image>(path + "/Item");
		Set(item, "m_itemFrameMoney", Money(path + "/Item/Money"));
		Set(item, "m_itemFrameDiamond", Money(path + "/Item/Diamond"));
		SIW_OKbutton ok = Add<SIW_OKbutton>(path + "/OK");
		Set(ok, "m_parentWindow", itemWindow);
		Set(ok, "m_mainText", Label(path + "/OK/Text"));
		Set(ok, "m_texts", new string[] { "Buy", "Put" });
		Btn(path + "/OK", ok.Play);
		return Go(path);
	}

	static ItemFrameMoney Money(string path)
	{
		ItemFrameMoney money = Add<ItemFrameMoney>(path);
		Label(path);
		Add<Image>(path + "/Icon");
		return money;
	}

	/// <summary>A frame of the item window: the item's image, its price while locked, its unlock level while out of reach, the new mark and the check of the chosen one.</summary>
	static void ItemFramePrefab(GameObject confirm)
	{
		string path = "Prefabs/ItemFrame";
		ItemFrame frame = Add<ItemFrame>(path);
		Add<Image>(path);
		Btn(path, frame.OnClick).onClick.AddListener(() => Refresh(confirm));
		Add<Image>(path + "/ItemImage");
		Money(path + "/Money");
		Money(path + "/Level");
		Add<Text>(path + "/Level").enabled = false;
		Add<Image>(path + "/Level/Icon").enabled = false;
		Add<RoomNewIcon>(path + "/NewIcon");
		Label(path + "/NewIcon", "New");
		Add<Image>(path + "/CheckIcon").enabled = false;
		Host.AddResource(path, Go(path));
	}
}
