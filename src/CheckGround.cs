/*
 * Picks the ground sprite on enable: index 1 once unlock_stage reaches m_UnlockLevel, else index
 * 0. Higher unlock levels get lower sorting orders.
 */
using UnityEngine;

public class CheckGround : MonoBehaviour
{
    [SerializeField] Sprite[] m_GroundSprite;
    [SerializeField] int m_UnlockLevel;

    SpriteRenderer m_Sp;

    private void OnEnable()
    {
        if (m_Sp == null)
        {
            m_Sp = GetComponent<SpriteRenderer>();
        }

        if (ProfileAssistant.main.local_profile.unlock_stage >= m_UnlockLevel)
        {
            m_Sp.sprite = m_GroundSprite[1];
        }
        else
        {
            m_Sp.sprite = m_GroundSprite[0];
        }
        m_Sp.sortingOrder = -m_UnlockLevel;

    }


}
