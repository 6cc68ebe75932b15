/*
 * Sets a particle system's renderer sorting layer and order on start, then destroys the object
 * after the system's duration plus start lifetime, after a fixed timer, or at whichever comes
 * first if both are on; unparented effects are moved under the object named Slots.
 */
using System.Collections;
using UnityEngine;

public class ParticleEffect : MonoBehaviour
{	
	private ParticleSystem ps;
	public string sortingLayer;
	public int sortingOrder;
	public bool killAfterLifetime = true;
	public bool killTimed;
	public float killTimer;

	void Start ()
	{
		ps = GetComponent<ParticleSystem>();
		ps.GetComponent<Renderer>().sortingLayerName = sortingLayer;
		ps.GetComponent<Renderer>().sortingOrder = sortingOrder;
		if(killAfterLifetime)
		{
			StartCoroutine("Kill");
		}
		if(killTimed)
		{
			StartCoroutine(KillTimerCoroutine(killTimer));
		}
        if (transform.parent == null)
        {
            transform.parent = GameObject.Find("Slots").transform;
        }
	}

	private IEnumerator Kill()
	{ 		
		// Waiting duration plus start lifetime lets particles emitted at the very end live out
		// their life before removal.
		yield return new WaitForSeconds(ps.duration + ps.startLifetime);
		Destroy(gameObject);
	}

	private IEnumerator KillTimerCoroutine(float _timer)
	{		
		yield return new WaitForSeconds(_timer);
		Destroy(gameObject);
	}
}
