/*
 * Opens the Name page through a button that is made non-interactable while a play session is
 * running.
 */
using UnityEngine;
using UnityEngine.UI;

public class CallName : MonoBehaviour {

    //プライベート変数
    private Button m_nameButton;

    private void OnEnable()
    {
        if(m_nameButton == null)
        {
            m_nameButton = GetComponent<Button>();
        }
        m_nameButton.interactable = (SessionAssistant.main.isPlaying) ? false : true;
    }

    public void CallNameButton()
    {
        UIAssistant.main.ShowPage("Name");
    }
}
