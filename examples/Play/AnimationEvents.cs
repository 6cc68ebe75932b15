using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The host's part of the animation clips the stand-in does not play: when a trigger is set or a
/// bool changes on an Animator, it runs what the clip's animation events would, after the clip's
/// length.
/// </summary>
public class AnimationEvents : MonoBehaviour
{
	class Clip
	{
		public Animator animator;
		public string parameter;
		public bool isBool;
		public bool lastBool;
		public float length;
		public Action<bool> events;
	}

	readonly List<Clip> m_Clips = new List<Clip>();

	/// <summary>When <paramref name="trigger"/> is set, consumes it and runs the events after <paramref name="length"/> seconds.</summary>
	public void OnTrigger(Animator animator, string trigger, float length, Action events)
	{
		m_Clips.Add(new Clip { animator = animator, parameter = trigger, length = length, events = v => events() });
	}

	/// <summary>When the bool changes, runs the events with its new value after <paramref name="length"/> seconds.</summary>
	public void OnBool(Animator animator, string name, float length, Action<bool> events)
	{
		m_Clips.Add(new Clip { animator = animator, parameter = name, isBool = true, length = length, events = events });
	}

	void Update()
	{
		foreach (Clip clip in m_Clips)
		{
			if (!clip.animator)
			{
				continue;
			}
			if (clip.isBool)
			{
				bool value = clip.animator.GetBool(clip.parameter);
				if (value != clip.lastBool)
				{
					clip.lastBool = value;
					StartCoroutine(Play(clip, value));
				}
			}
			else if (clip.animator.IsTriggerSet(clip.parameter))
			{
				clip.animator.ResetTrigger(clip.parameter);
				StartCoroutine(Play(clip, true));
			}
		}
	}

	IEnumerator Play(Clip clip, bool value)
	{
		if (clip.length > 0f)
		{
			yield return new WaitForSeconds(clip.length);
		}
		clip.events(value);
	}
}
