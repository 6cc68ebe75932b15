using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Message window object.
/// </summary>
public class MessageWindowObject : MonoBehaviour {

	[SerializeField] private Image m_Image;
	[SerializeField] private Text m_Text;

	/// <summary>
	/// Sets the infomation.
	/// </summary>
	/// <param name="_sprite">Sprite.</param>
	/// <param name="_message">Message.</param>
	public void SetInfomation(Sprite _sprite , string _message)
	{
		// Overwrites both fields on each call, so a reused object shows only the latest message.
		m_Image.sprite = _sprite;
		m_Text.text = _message;
	}
}
