/*
 * Mirrors a music or sound-effect volume on a Toggle and writes changes back. On enable the toggle
 * is on unless the chosen volume is exactly 0, and ToggleUpdate sets that volume to 1 when on and
 * 0 when off. If both flags are set, one toggle drives both channels, and the sound-effect volume
 * decides its starting state because it is checked last.
 */
using UnityEngine;
using UnityEngine.UI;

public class OptionSound : MonoBehaviour
{
    [SerializeField]
    private bool m_SetBGM;

    [SerializeField]
    private bool m_SetSE;

    private Toggle m_Toggle;

    void OnEnable()
    {
        if (m_Toggle == null) m_Toggle = GetComponent<Toggle>();

        if (m_SetBGM)
        {
            if (AudioAssistant.main.musicVolume == 0)
            {
                m_Toggle.isOn = false;
            }
            else
            {
                m_Toggle.isOn = true;
            }
        }

        if(m_SetSE)
        {
            if (AudioAssistant.main.sfxVolume == 0)
            {
                m_Toggle.isOn = false;
            }
            else
            {
                m_Toggle.isOn = true;
            }
        }
    }

    public void ToggleUpdate()
    {
        if(m_SetBGM)
        {
            if (m_Toggle.isOn)
            {
                AudioAssistant.main.ChangeMusicVolume(1.0f);
            }
            else
            {
                AudioAssistant.main.ChangeMusicVolume(0.0f);
            }
        }

        if (m_SetSE)
        {
            if (m_Toggle.isOn)
            {
                AudioAssistant.main.ChangeSFXVolume(1.0f);
            }
            else
            {
                AudioAssistant.main.ChangeSFXVolume(0.0f);
            }
        }
    }

}
