/*
 * Fills one item-received box with a sprite and message, and wires its confirm button to report
 * the item type, amount and list number.
 */
using UnityEngine;
using UnityEngine.UI;

public class MessageObject : MonoBehaviour {

	[SerializeField] private Image m_ItemImage;
	[SerializeField] private Text m_ItemGetMessage;
	[SerializeField] private Button m_Confirmbutton;

	public void SetInfomation( Sprite _sprite , ItemMessage _imessage , UnityEngine.Events.UnityAction<ItemType,int,int>_action)
	{
		m_ItemImage.sprite = _sprite;
		m_ItemGetMessage.text = _imessage.message + " " + _imessage.m_itemnum + " 個獲得！";

		// Every call adds another listener.
		m_Confirmbutton.onClick.AddListener(() => {
			_action(_imessage.m_type , _imessage.m_itemnum , _imessage.m_listNumber);
		});
	}
}
