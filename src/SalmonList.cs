/*
 * On each enable, shows per-salmon counts from the profile; text i reads key salmon plus i, such
 * as salmon2 for index 2.
 */
using UnityEngine;
using UnityEngine.UI;

public class SalmonList : MonoBehaviour
{
	[SerializeField] private Text[] m_SalmonTexts;
	
	void LoadSalmonCount()
	{
		string sitoName = "salmon";

		for (int i = 0; i < m_SalmonTexts.Length; i++)
		{
			sitoName = "salmon" + i;
			m_SalmonTexts[i].text = ProfileAssistant.main.local_profile[sitoName].ToString();
		}
	}

	private void OnEnable()
	{
		LoadSalmonCount();
	}
}
