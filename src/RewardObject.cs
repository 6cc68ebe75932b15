/*
 * Displays one reward on screen. It follows a target transform every frame, shows the item's
 * sprite, name and effect, and tints a circle effect yellow for rare items and white otherwise.
 * AnimSwitch drives an Animator bool, so an Animator must sit on the same object.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardObject : MonoBehaviour
{
	[SerializeField] private Image m_Image;
	[SerializeField] private SpriteRenderer m_CircleEffect;
	[SerializeField] private Text m_ItemName;
	[SerializeField] private Text m_ItemEffect;
	[SerializeField] private Transform m_targetTransform;

	private readonly Color NORMAL_COLOR = Color.white;
	private readonly Color RARE_COLOR = Color.yellow;

	private Animator m_Animator;

	private void Awake()
	{
		Initialize();
	}

	private void Update()
	{
		// Only world position is copied; rotation and scale stay independent of the target.
		transform.position = m_targetTransform.position;
	}

	private void Initialize()
	{
		m_Animator = GetComponent<Animator>();
	}

	public void AnimSwitch(bool b)
	{
		m_Animator.SetBool("AnimSwitch",b);
	}

	public void ChangeItem(Sprite _item,string _itemName ,string _itemEffect, bool _rare)
	{
		m_Image.sprite = _item;
		m_ItemName.text = _itemName;
		m_ItemEffect.text = _itemEffect;
		ChangeColor(_rare);
	}

	private void ChangeColor(bool _rare)
	{
		if (!_rare)
		{
			m_CircleEffect.color = NORMAL_COLOR;
		}
		else
		{
			m_CircleEffect.color = RARE_COLOR;
		}
	}
}
