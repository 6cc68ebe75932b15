/*
 * Copies its Toggle's state into the ProfileAssistant colour flag chosen by m_type.
 * DebugPuzzleColor reads those flags when it starts. IsChangeToggle reads m_Toggle, which Start
 * fetches, so it must not run before Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugPuzzleColorControl : MonoBehaviour
{
    [SerializeField]
    private PuzzleColorType m_type;
    private Toggle m_Toggle;

    // Use this for initialization
    void Start()
    {
        m_Toggle = this.GetComponent<Toggle>();
    }

    public void IsChangeToggle()
    {
        switch (m_type)
        {
            case PuzzleColorType.Pastel:
                ProfileAssistant.main.m_IsPastelColor = m_Toggle.isOn;
                break;
            case PuzzleColorType.Anim:
                ProfileAssistant.main.m_IsAnimColor = m_Toggle.isOn;
                break;
            default:
                break;
        }
    }

    private enum PuzzleColorType
    {
        Pastel,
        Anim,
    }
}
