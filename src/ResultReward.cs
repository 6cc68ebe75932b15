/*
 * Rebuilds the reward list each time the object is enabled. Old children are destroyed first, then
 * a life entry with count 1 is added after a first clear, and a seed entry is added when the
 * session's seed count is above zero.
 */
using UnityEngine;

public class ResultReward : MonoBehaviour
{
	[SerializeField] private GameObject m_Seed;
	[SerializeField] private GameObject m_Life;


	private void OnEnable()
	{
		ChildReset();

		if (CheckLife())
		{
			SetItem(m_Life, 1);
		}

		if (CheckSeed())
		{
			SetItem(m_Seed, SessionAssistant.main.seedCount);
		}


	}

	private void ChildReset()
	{
		foreach (Transform t in transform)
		{
			Destroy(t.gameObject);
		}
	}


	private bool CheckSeed()
	{
		if (SessionAssistant.main.seedCount > 0)
			return true;

		return false;
	}

	private bool CheckLife()
	{
		if (SessionAssistant.main.isFirstClear)
			return true;

		return false;
	}

	private void SetItem(GameObject _object, int _itemCount)
	{
		GameObject temp = Instantiate(_object, transform.position, Quaternion.identity);
		temp.transform.SetParent(this.transform);
		// SetParent keeps world scale by default, so the local scale is reset to one under this
		// parent.
		temp.transform.localScale = Vector3.one;

		ResultItem ri = temp.GetComponent<ResultItem>();
		ri.SetItemCount(_itemCount);
	}
}
