/*
 * Each time it is enabled, fills the salmon detail view with the name, effect text and sprite of
 * SalmonAssistant's current selection.
 */
using UnityEngine;
using UnityEngine.UI;

public class SalmonInfomation : MonoBehaviour {

	[SerializeField] private Text m_SalmonName;
	[SerializeField] private Text m_SalmonInfomation;
	[SerializeField] private Image m_SitoImage;
	[SerializeField] private Sprite[] m_SitoSprite;

	private void OnEnable()
	{
		SetName();
		SetInfomation();
		SetSprite();
	}

	private void SetName()
	{
		m_SalmonName.text = SalmonAssistant.main.SitoName(SalmonAssistant.main.m_SelectSito);
	}

	private void SetInfomation()
	{
		m_SalmonInfomation.text = SalmonAssistant.main.SitoEffect(SalmonAssistant.main.m_SelectSito);
	}

	private void SetSprite()
	{
		// The selection's integer value indexes the sprite array, so the array must follow its
		// order and cover every value.
		m_SitoImage.sprite = m_SitoSprite[(int)SalmonAssistant.main.m_SelectSito];
	}
}
