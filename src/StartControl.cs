/*
 * Loads the first scene behind a loading message, choosing Opening when the FIRST_LOAD key is
 * missing and Game otherwise. ProgressLoad holds scene activation until loading finishes, the
 * CheckBuildNumber flag leaves 0, and fixed pauses pass.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using AutoLocalization;

public class StartControl : MonoBehaviour
{
	const string FIRST_LOAD_KEY = "FIRST_LOAD";

	[SerializeField]
	private Text m_LoadingText;

	[SerializeField]
	private AudioClip m_AudioClip;

	AudioSource m_Audio;

	CheckBuildNumber m_Cbn;

	void Start()
	{
		m_Audio = GetComponent<AudioSource>();
		// A CheckBuildNumber must exist in the scene, because ProgressLoad polls it.
		m_Cbn = FindObjectOfType<CheckBuildNumber>().GetComponent<CheckBuildNumber>();

		if (CheckFirstStart())
		{
			LoadScene("Opening");
		}
		else
		{
			LoadScene("Game");
		}
	}

	private bool CheckFirstStart()
	{
		if (!PlayerPrefs.HasKey(FIRST_LOAD_KEY))
		{
			return true;
		}

		return false;
	}

	private void LoadScene(string _scenename)
	{
		StartCoroutine(ProgressLoad(_scenename));
	}

	IEnumerator ProgressLoad(string _scenename)
	{
		m_Audio.PlayOneShot(m_AudioClip);
		AsyncOperation async = Application.LoadLevelAsync(_scenename);
		async.allowSceneActivation = false;

		m_LoadingText.text = SingletonScriptableObject<LocalizationData>.Entity.GetLocalizedText(LocalizedTextKey.ST_Loading);

		// While activation is held, Unity stops progress at 0.9, so reaching 0.9 means loading is
		// done.
		while (async.progress < 0.9f)
		{
			yield return new WaitForEndOfFrame();
		}

		m_LoadingText.text = SingletonScriptableObject<LocalizationData>.Entity.GetLocalizedText(LocalizedTextKey.ST_LoadingComplete);
		yield return new WaitForSeconds(1.0f);

		// Loading continues once the flag is -1 or 1; while the update prompt is showing, the flag
		// stays 0 until GoFlag is called.
		while (m_Cbn.GetFlag() == 0)
		{
			yield return new WaitForSeconds(0.2f);
		}

		yield return new WaitForSeconds(2.0f);
		async.allowSceneActivation = true;
	}
}
