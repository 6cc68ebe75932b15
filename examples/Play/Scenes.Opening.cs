using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	public const int OPENING_PAGES = 7;

	/// <summary>
	/// The opening story: a page image, the next and back marks, the localized text over it, and
	/// the start menu shown after the last page. The clips call Turn, EndTurn and EndLoad as their
	/// animation events do.
	/// </summary>
	static partial void BuildOpening()
	{
		GameObject cam = Go("Main Camera");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();

		OpeningControl opening = Add<OpeningControl>("Opening");
		Animator anim = Add<Animator>("Opening");
		Sprite[] pages = new Sprite[OPENING_PAGES];
		for (int i = 0; i < pages.Length; i++)
		{
			pages[i] = new Sprite();
			pages[i].name = "Opening" + (i + 1);
		}
		Set(opening, "m_OpeningSprites", pages);
		Image page = Add<Image>("Opening/Canvas/Page");
		page.sprite = pages[0];
		Set(opening, "m_Image", page);
		Set(opening, "m_NextIcon", Add<Image>("Opening/Canvas/Next"));
		Set(opening, "m_NextText", Label("Opening/Canvas/Next/Text", "Next"));
		Set(opening, "m_PrevIcon", Add<Image>("Opening/Canvas/Prev"));
		Set(opening, "m_PrevText", Label("Opening/Canvas/Prev/Text", "Back"));

		OpeningLocalize localize = Add<OpeningLocalize>("Opening/Canvas/LocalizeText");
		localize.m_LocalizeText = Label("Opening/Canvas/LocalizeText");
		Set(opening, "m_Olocal", localize);

		GameObject menu = Go("Opening/Canvas/StartMenu");
		Btn("Opening/Canvas/StartMenu/StartButton", opening.PlayEnd);
		Label("Opening/Canvas/StartMenu/StartButton/Text", "Start");
		Btn("Opening/Canvas/StartMenu/BackButton", () => opening.SetStart(false));
		Label("Opening/Canvas/StartMenu/BackButton/Text", "Back");
		menu.SetActive(false);

		AnimationEvents clips = Add<AnimationEvents>("Opening");
		clips.OnTrigger(anim, "Switch", 0.0f, () =>
		{
			opening.Invoke("Turn", 0.25f);
			opening.Invoke("EndTurn", 0.5f);
		});
		clips.OnBool(anim, "Start", 0.5f, shown => menu.SetActive(shown));
		clips.OnTrigger(anim, "End", 1.0f, opening.EndLoad);
	}
}
