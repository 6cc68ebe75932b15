/*
 * Fills the Dropdown with LocalizationAssistant's languages, preselects the current one, and on
 * selection switches language and refreshes item counters.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

[ RequireComponent( typeof( Dropdown ) ) ]
public class LanguagesDropdownMenu : MonoBehaviour
{
	private void Awake()
	{
		menu = GetComponent<Dropdown>();

		menu.options = LocalizationAssistant.main.languages.Select( x => new Dropdown.OptionData( x.ToString() ) ).ToList();

		menu.value = LocalizationAssistant.main.languages.IndexOf( LocalizationAssistant.main.current_language );

		// The listener is added after setting value, so the initial selection does not trigger a
		// language change.
		menu.onValueChanged.AddListener( OnValueChanged );
	}

	private void OnValueChanged( int value )
	{
		LocalizationAssistant.main.LearnLanguage( LocalizationAssistant.main.languages[value] );

		ItemCounter.RefreshAll();
	}

	
	Dropdown menu;
}
