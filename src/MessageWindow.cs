/*
 * Places a message entry under this window, appending the amount and a localized suffix when an
 * item count is given; Reset clears the entries.
 */
using UnityEngine;
using AutoLocalization;

/// <summary>
/// Message window.
/// </summary>
public class MessageWindow : MonoBehaviour {

	[SerializeField] private GameObject m_MessageObject;

	/// <summary>
	/// Creates the message.
	/// </summary>
	/// <param name="_sprite">Sprite.</param>
	/// <param name="_itemnumber">Itemnumber.</param>
	/// <param name="_message">Message.</param>
	public void CreateMessage(Sprite _sprite , int _itemnumber , string _message)
	{
		// Recentres the window on its parent before each new entry.
		transform.localPosition = Vector3.zero;
		GameObject gb = Instantiate(m_MessageObject,transform.position,Quaternion.identity);
		gb.transform.SetParent(transform);
		gb.transform.localScale = Vector3.one;

		string message = string.Empty;
		
		// A zero count shows the message alone; otherwise "Seed" with 100 becomes "Seed 100 "
		// followed by the localized text.
		if(_itemnumber != 0){
			message = _message + " " + _itemnumber + " " 
				+ SingletonScriptableObject<LocalizationData>.Entity.GetLocalizedText(LocalizedTextKey.MP_MessageBoxGetIncentive);
		}else{
			message = _message;
		}

		gb.GetComponent<MessageWindowObject>().SetInfomation(_sprite , message);
	}

	/// <summary>
	/// Reset this instance.
	/// </summary>
	public void Reset()
	{
		foreach(Transform gb in transform)
		{
			Destroy (gb.gameObject);
		}
	}
}
