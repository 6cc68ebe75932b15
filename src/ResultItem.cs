/*
 * Shows an item count as text on one result-screen entry.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResultItem : MonoBehaviour
{

	[SerializeField] private Text m_ItemText;

	public void SetItemCount(int _count)
	{
		m_ItemText.text = _count.ToString();
	}
}
