using UnityEngine;

/// <summary>
/// One bolt of the lightning pool: it stretches from start to end and fades.
/// </summary>
public class ONKPLightningObject : MonoBehaviour
{
	const float LIFE_TIME = 0.3f;

	public Vector3 start;
	public Vector3 end;
	float m_Timer;

	public void SetPosition(Vector3 _start, Vector3 _end)
	{
		start = _start;
		end = _end;
		transform.position = (_start + _end) * 0.5f;
		transform.localScale = new Vector3(1f, Vector3.Distance(_start, _end), 1f);
		m_Timer = LIFE_TIME;
		gameObject.SetActive(true);
	}

	void Update()
	{
		m_Timer -= Time.deltaTime;
		if (m_Timer <= 0f)
			gameObject.SetActive(false);
	}
}
