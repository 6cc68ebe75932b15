/*
 * Once started, loops m_Sprites on this object's SpriteRenderer, one frame every 0.1 seconds,
 * wrapping back to the first without end.
 */
using UnityEngine;
using System.Collections;

public class AxolotlSkillObject : MonoBehaviour {

	[SerializeField] private Sprite[] m_Sprites;
	private SpriteRenderer m_Spriterenderer;
	
	void Start ()
	{
		// Assigned before StartCoroutine because the coroutine reads it on its first step.
		m_Spriterenderer = GetComponent<SpriteRenderer>();
		StartCoroutine(SpriteAnimationCoroutine());
	}

	IEnumerator SpriteAnimationCoroutine()
	{
		int spNumber = 0;
		
		while(true)
		{
			m_Spriterenderer.sprite = m_Sprites[spNumber];
			
			spNumber ++;
			
			if(spNumber >= m_Sprites.Length)
				spNumber = 0;
			
			yield return new WaitForSeconds(0.1f);
		}
	}
}
