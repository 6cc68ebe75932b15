/*
 * Opens the on-screen keyboard with a default name, and once the keyboard reports done, copies its
 * text into the label and saves it as the player name.
 */
using UnityEngine;
using UnityEngine.UI;


public class NameChangeUI : MonoBehaviour
{
    private TouchScreenKeyboard m_keyboard;
    [SerializeField]
    private Text m_text;

    public void SelectName()
    {
        m_keyboard = TouchScreenKeyboard.Open(  "プレイヤー");
    }

    public void OpenRanking()
    {
        UIAssistant.main.ShowPage("Ranking");
    }

			

    void Update()
    {
        if (m_keyboard != null && m_keyboard.done)
        {
            m_text.text = m_keyboard.text;
            UserAssistant.main.SetPlayerName(m_keyboard.text);
        }
    }
}
