/*
 * Plays the first room tutorial as a sequence of named Animator states, advanced by Next and
 * finished by End.
 */
using UnityEngine;

public class RoomTutorial : MonoBehaviour
{
	public static RoomTutorial main;

	[ SerializeField ]
	string [] m_animName;
	[ SerializeField ]
	Animator m_animator;
	[ SerializeField ]
	bool m_isTutorial = true;

	int m_currentStep;

	void Awake()
	{
		main = this;
	}

	void Start()
	{
		// Stops the animator and skips the tutorial when the first tutorial is already done or
		// m_isTutorial is off for this instance.
		if( !RoomTutoriAssistant.main.GetIsFirstRoomTutorial() || !m_isTutorial )
		{
			m_animator.enabled = false;
			return ;
		}
		m_currentStep = 0;
		m_animator.Play( m_animName[ 0 ] );
	}

	public void Next()
	{
		m_currentStep++;

		// With 3 names, the third call to Next makes m_currentStep 3 and ends the tutorial.
		if( m_currentStep >= m_animName.Length )
		{
			End();
			return ;
		}

		m_animator.Play( m_animName[ m_currentStep ] );
	}

	public void End()
	{
		// Re-enables every room button and marks the tutorial done before the closing RT_END state
		// plays.
		RoomObjectButtonManager.main.AllEnable();
		RoomTutoriAssistant.main.EndTutorial();
		m_animator.Play( "RT_END" );
	}
}
