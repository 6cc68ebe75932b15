using System;
using System.Collections;
using UnityEngine;
using AutoLocalization;

/// <summary>
/// The roulette wheel. Its segments are m_Prizes, clockwise from the pointer at the top, all the
/// same size. A spin draws a segment, turns the wheel m_Turns rounds and slows onto it, then puts
/// the prize into the profile and shows it.
/// </summary>
public class SpinWheel : MonoBehaviour
{
	[Serializable]
	public class Prize
	{
		/// <summary>Profile key, e.g. "seed" or "crown".</summary>
		public string itemID;
		public int count;
		public Sprite sprite;
	}

	[SerializeField]
	private Prize[] m_Prizes;

	/// <summary>Their buttons are off while the wheel turns.</summary>
	[SerializeField]
	private RewardRoulette[] m_Roulettes;

	[SerializeField]
	private int m_Turns = 5;
	[SerializeField]
	private float m_SpinTime = 4.0f;

	private bool m_IsSpin;

	/// <summary>
	/// Called once the spin is paid for, with crowns or an ad. A second call while the wheel turns
	/// is ignored.
	/// </summary>
	public void AdSpin()
	{
		if (m_IsSpin)
		{
			return;
		}
		StartCoroutine(Spin(UnityEngine.Random.Range(0, m_Prizes.Length)));
	}

	private IEnumerator Spin(int _number)
	{
		m_IsSpin = true;
		foreach (RewardRoulette r in m_Roulettes)
		{
			r.SetButtonActive(false);
		}

		// Turning the wheel clockwise by the segment's angle brings it under the pointer.
		float segment = 360.0f / m_Prizes.Length;
		float target = m_Turns * 360.0f + _number * segment;
		float time = 0.0f;
		while (time < m_SpinTime)
		{
			time += Time.deltaTime;
			float t = Mathf.Clamp01(time / m_SpinTime);
			// Eases out: fast at first, slowing to a stop on the target.
			float angle = target * (1.0f - (1.0f - t) * (1.0f - t) * (1.0f - t));
			transform.localEulerAngles = new Vector3(0.0f, 0.0f, -angle);
			yield return null;
		}

		GivePrize(m_Prizes[_number]);

		m_IsSpin = false;
		foreach (RewardRoulette r in m_Roulettes)
		{
			r.SetButtonActive(true);
			r.UpdateMovieCount();
		}
	}

	private void GivePrize(Prize _prize)
	{
		ProfileAssistant.main.local_profile[_prize.itemID] += _prize.count;
		ProfileAssistant.main.SaveUserInventory();
		UserProfileUtils.WriteProfileOnDevice(ProfileAssistant.main.local_profile);
		ItemCounter.RefreshAll();

		MessageAssistant.main.EnterMessage(_prize.sprite, _prize.count, SingletonScriptableObject<LocalizationData>.Entity.GetLocalizedText(LocalizedTextKey.MP_MessageBHead));
	}
}
