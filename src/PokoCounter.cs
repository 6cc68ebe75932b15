/*
 * On each enable, writes the session's seed count into this object's Text with a suffix.
 */
using UnityEngine;
using UnityEngine.UI;

public class PokoCounter : MonoBehaviour
{
    private Text m_Text;

    void OnEnable ()
    {
        if (m_Text == null) m_Text = GetComponent<Text>();

        m_Text.text = SessionAssistant.main.seedCount + "個 Get!!";
	}
}
