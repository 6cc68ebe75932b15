using UnityEngine;

/// <summary>
/// A Live2D character: its motions are driven through its Animator's parameters.
/// "Motion" picks the looping motion; "OneShot" plays it once and the controller returns to the loop;
/// "Dance" holds the dance.
/// </summary>
public class SimpleModel : MonoBehaviour
{
	private Animator m_Animator;

	Animator animator
	{
		get
		{
			if (m_Animator == null)
			{
				m_Animator = GetComponent<Animator>();
			}
			return m_Animator;
		}
	}

	public void AnimControl(int _number)
	{
		animator.SetInteger("Motion", _number);
	}

	public void AnimControlAutoDeleate(int _number)
	{
		animator.SetInteger("Motion", _number);
		animator.SetTrigger("OneShot");
	}

	public void DanceStart()
	{
		animator.SetBool("Dance", true);
	}

	public void DanceStop()
	{
		animator.SetBool("Dance", false);
	}
}
