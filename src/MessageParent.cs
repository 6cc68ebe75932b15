/*
 * Spawns message boxes as children of this object, and Reset removes them all.
 */
using UnityEngine;
using UnityEngine.Events;

public class MessageParent : MonoBehaviour {
	
	[SerializeField] GameObject m_MessageObject;


	public void CreateMessageBox( Sprite _sprite , ItemMessage _imessage , UnityAction<ItemType,int,int>_action)
	{
		GameObject gb = Instantiate(m_MessageObject,transform.position,Quaternion.identity);
		gb.transform.SetParent(transform);
		// Reset after parenting so the box keeps its prefab size under a scaled parent.
		gb.transform.localScale = Vector3.one;

		gb.GetComponent<MessageObject>().SetInfomation(_sprite,_imessage, _action);
	}

	public void CallMessageWindow( string _name , Sprite _sprite)
	{
		UIAssistant.main.ShowPage("MessageWindow");
	}

	public void Reset()
	{
		foreach(Transform gb in transform)
		{
			Destroy (gb.gameObject);
		}
	}
}
