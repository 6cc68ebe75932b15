/*
 * Singleton that collects every Button beneath it once, in Awake. It can enable or disable all of
 * them, or enable only those whose GameObject name matches. Buttons added later are not in the
 * list.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

using UnityEngine.UI;

public class RoomObjectButtonManager : MonoBehaviour
{
	public static RoomObjectButtonManager main = null;

	List<Button> buttons;

	void Awake ()
	{
		main = this;
		buttons = transform.gameObject.transform.GetComponentsInChildren<Button> ().ToList<Button> ();
	}

	public void AllEnable ()
	{
		buttons.ForEach ((Button button) => {
			button.enabled = true;
		});
	}

	public void AllDisable ()
	{
		buttons.ForEach ((Button button) => {
			button.enabled = false;
		});
	}

	public void SelectEnable (string _name)
	{
		buttons.ForEach ((Button button) => {
			if (button.gameObject.name == _name) {
				button.enabled = true;
			} else {
				button.enabled = false;
			}
		});
	}

}
