/*
 * Plays a random sound effect from m_seNames through AudioAssistant each time more than
 * m_playVoiceTime seconds pass, then restarts the count. With an empty list, the component
 * disables itself in Start.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoomVoiceManager : MonoBehaviour
{
		[SerializeField]
		List<string> m_seNames = new List<string> ();

		[SerializeField]
		float m_playVoiceTime;
		float m_time;
		float m_deltaTime;

		void Start ()
		{
				if (m_seNames.Count == 0) {
						enabled = false;
				}

				m_time = 0f;
				m_deltaTime = Time.deltaTime;
		}

		// Update is called once per frame
		void Update ()
		{
				m_deltaTime = Time.deltaTime;
				m_time += m_deltaTime;

				if (m_time > m_playVoiceTime) {
						m_time = 0;
						PlayVoice ();
				}
		}

		void PlayVoice ()
		{
				int index = Random.Range (0, m_seNames.Count);
				AudioAssistant.Shot (m_seNames [index]);
		}
}
