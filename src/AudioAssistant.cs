using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the music and the sound effects by clip name, at the volumes kept in PlayerPrefs.
/// </summary>
public class AudioAssistant : MonoBehaviour
{
	public static AudioAssistant main;

	const string MUSIC_VOLUME_KEY = "MUSIC_VOLUME";
	const string SFX_VOLUME_KEY = "SFX_VOLUME";

	public List<AudioClip> tracks = new List<AudioClip>();
	public List<AudioClip> sounds = new List<AudioClip>();

	public float musicVolume = 1f;
	public float sfxVolume = 1f;

	// What was played last: the music now on and the last sound effect heard.
	public string current_music;
	public string last_shot;

	private AudioSource m_Music;
	private AudioSource m_SFX;

	void Awake()
	{
		main = this;
		musicVolume = PlayerPrefs.GetFloat(MUSIC_VOLUME_KEY, 1f);
		sfxVolume = PlayerPrefs.GetFloat(SFX_VOLUME_KEY, 1f);

		m_Music = gameObject.AddComponent<AudioSource>();
		m_Music.loop = true;
		m_Music.playOnAwake = false;
		m_Music.volume = musicVolume;

		m_SFX = gameObject.AddComponent<AudioSource>();
		m_SFX.playOnAwake = false;
		m_SFX.volume = sfxVolume;
	}

	public static void Shot(string clip)
	{
		if (main == null || string.IsNullOrEmpty(clip))
		{
			return;
		}
		main.PlaySound(clip);
	}

	void PlaySound(string name)
	{
		AudioClip clip = sounds.Find(x => x != null && x.name == name);
		if (clip == null)
		{
			Debug.LogWarning("AudioAssistant: no sound " + name);
			return;
		}
		// A muted sound is not played at all.
		if (sfxVolume <= 0f)
		{
			return;
		}
		m_SFX.PlayOneShot(clip, sfxVolume);
		last_shot = name;
	}

	/// <summary>The same music already playing goes on from where it is.</summary>
	public void PlayMusic(string name)
	{
		if (name == current_music && m_Music.isPlaying)
		{
			return;
		}
		AudioClip clip = tracks.Find(x => x != null && x.name == name);
		if (clip == null)
		{
			Debug.LogWarning("AudioAssistant: no music " + name);
			return;
		}
		m_Music.clip = clip;
		m_Music.volume = musicVolume;
		m_Music.Play();
		current_music = name;
	}

	public void ChangeMusicVolume(float volume)
	{
		musicVolume = volume;
		m_Music.volume = volume;
		PlayerPrefs.SetFloat(MUSIC_VOLUME_KEY, volume);
	}

	public void ChangeSFXVolume(float volume)
	{
		sfxVolume = volume;
		m_SFX.volume = volume;
		PlayerPrefs.SetFloat(SFX_VOLUME_KEY, volume);
	}
}
