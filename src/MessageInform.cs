/*
 * Shows a count as text and toggles the icon and text together.
 */
using UnityEngine;
using UnityEngine.UI;

public class MessageInform : MonoBehaviour {
	[SerializeField] private Image m_Icon;
	[SerializeField] Text m_Text;

	public void SetCount( int _count )
	{
		m_Text.text = _count.ToString();
	}

	public void SetActive(bool _switch)
	{
		m_Icon.enabled = _switch;
		m_Text.enabled = _switch;
	}
}
