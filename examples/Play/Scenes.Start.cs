/*
 * Builds the loading scene: a main camera, StartControl with its loading label, audio source and
 * start clip, and CheckBuildNumber with its connect label and an update prompt whose two buttons
 * are wired to UpdateVersion and GoFlag. The prompt's In and Out triggers each show or hide it
 * half a second in.
 */
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>
	/// The loading screen: StartControl waits for CheckBuildNumber, whose update prompt slides in
	/// on the "In" trigger and out on "Out".
	/// </summary>
	static partial void BuildStart()
	{
		GameObject cam = Go("Main Camera");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();

		StartControl start = Add<StartControl>("StartControl");
		Add<AudioSource>("StartControl");
		Set(start, "m_LoadingText", Label("Canvas/LoadingText"));
		Set(start, "m_AudioClip", new AudioClip("Start", 1.0f));

		CheckBuildNumber check = Add<CheckBuildNumber>("CheckBuildNumber");
		Animator prompt = Add<Animator>("Canvas/UpdatePrompt");
		Set(check, "m_Anim", prompt);
		Set(check, "m_ConnectText", Label("Canvas/ConnectText"));
		Label("Canvas/UpdatePrompt/Message", "A new version is out.");
		Btn("Canvas/UpdatePrompt/UpdateButton", check.UpdateVersion);
		Btn("Canvas/UpdatePrompt/GoButton", check.GoFlag);
		// Hidden once its parts are wired, so only the In trigger's event brings it on screen.
		prompt.gameObject.SetActive(false);

		AnimationEvents clips = Add<AnimationEvents>("Canvas");
		clips.OnTrigger(prompt, "In", 0.5f, () => prompt.gameObject.SetActive(true));
		clips.OnTrigger(prompt, "Out", 0.5f, () => prompt.gameObject.SetActive(false));
	}
}
