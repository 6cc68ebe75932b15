/*
 * Cycles an Animator through wait, show and hide states named in the inspector, starting again
 * from wait on every enable.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Room
{
	public class RoomWindow : MonoBehaviour
	{
		[ SerializeField ]
		string m_wait;
		[ SerializeField ]
		string m_hide;
		[ SerializeField ]
		string m_show;

		string m_currentClip;
		Animator m_anim;

		/// <summary>
		/// Maps each state to the next: wait to show, show to hide, hide to show; Add throws if two
		/// serialized names are equal.
		/// </summary>
		Dictionary< string, string > m_nextAnimState = new Dictionary< string, string >();

		void Awake()
		{
			m_anim = GetComponent< Animator >();
			m_nextAnimState.Add( m_wait, m_show );
			m_nextAnimState.Add( m_show, m_hide );
			m_nextAnimState.Add( m_hide, m_show );
			Initialized();
		}

		void OnEnable()
		{
			Initialized();
		}

		void Initialized()
		{
			m_currentClip = m_wait;
			m_anim.Play( m_currentClip );
		}

		public void Play()
		{
			if( m_anim )
			{
				m_currentClip = m_nextAnimState[ m_currentClip ];
			}

			m_anim.Play( m_currentClip );
		}

		/// <summary>
		/// Show and Hide play directly without moving m_currentClip, so after Initialized and then
		/// Show, the next Play plays show again.
		/// </summary>
		public void Show()
		{
			m_anim.Play( m_show );
		}

		public void Hide()
		{
			m_anim.Play( m_hide );
		}
	}
}
