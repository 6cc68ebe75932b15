/*
 * Opens and closes the salmon panel through Animator triggers. The two salmon buttons are hidden
 * while the panel is open and shown again when it closes, and SetSalmonSito swaps the child
 * SalmonMonster image's sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class SalmonAnimControl : MonoBehaviour
{

	[SerializeField] private GameObject m_SalmonButton;
	[SerializeField] private GameObject m_SalmonListButton;

	private Image m_SalmonMonster;
	private Animator m_Anim;

	void Start()
	{
		m_Anim = GetComponent<Animator>();
		m_SalmonMonster = gameObject.transform.Find("SalmonMonster").GetComponent<Image>();
	}

	public void SalmonOpen()
	{
		m_Anim.SetTrigger("Open");
		m_SalmonButton.SetActive(false);
		m_SalmonListButton.SetActive(false);
	}

	public void SalmonClose()
	{
		m_Anim.SetTrigger("Close");
		m_SalmonButton.SetActive(true);
		m_SalmonListButton.SetActive(true);
	}

	public void SetSalmonSito(Sprite _sprite)
	{
		m_SalmonMonster.sprite = _sprite;
	}
}
