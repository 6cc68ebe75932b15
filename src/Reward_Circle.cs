/*
 * Spins the object about its z axis by a fixed angle each frame.
 */
using UnityEngine;

public class Reward_Circle : MonoBehaviour
{
	[SerializeField]
	private float m_RotateSpeed;

	void Update()
	{
		Rotate();
	}

	private void Rotate()
	{
		transform.Rotate(0f, 0f, m_RotateSpeed);
	}
}
