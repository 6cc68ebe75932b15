/*
 * Shows the event icon on enable only when the session is neither playing nor waiting, and hides
 * it otherwise.
 */
using UnityEngine;

public class EventIcon : MonoBehaviour
{
    [SerializeField]
    private GameObject m_EventIcon;

    private void OnEnable()
    {
        if (SessionAssistant.main.isPlaying
            || SessionAssistant.main.wait)
        {
            m_EventIcon.SetActive(false);
        }
        else
        {
            m_EventIcon.SetActive(true);
        }
    }
}
