/*
 * Grows the object from zero to full scale over 0.2 seconds, then cycles _sprites on the renderer
 * every 0.1 seconds until the coroutine is stopped.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class ActiveSkillPuzzle : MonoBehaviour {

	[SerializeField] private SpriteRenderer m_SpriteRenderer;

	public IEnumerator ActiveChipAnimation(List<Sprite> _sprites)
	{
		float timer = 0;
		float limit = 0.2f;

		while (timer < limit)
		{
			transform.localScale = Vector3.Lerp(Vector3.zero , Vector3.one , timer/limit);
			
			timer += Time.deltaTime;
			yield return null;
		}

		transform.localScale = Vector3.one;

		int spNumber = 0;
		
		while(true)
		{
			m_SpriteRenderer.sprite = _sprites[spNumber];
			
			spNumber ++;
			
			// Wraps back to the first sprite; _sprites needs at least one entry.
			if(spNumber >= _sprites.Count)
				spNumber = 0;
			
			yield return new WaitForSeconds(0.1f);
		}
	}
}
