/*
 * Marks one login bonus entry: SetActiveCheck shows or hides the check icon and hides the circle
 * effect. PlayEffect shows the effect and starts it spinning one degree per frame about z.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoginBonusItem : MonoBehaviour
{
    [SerializeField]
    private GameObject m_CheckIcon;
    [SerializeField]
    private GameObject m_CircleEffect;
    private bool m_IsReward;

    public void SetActiveCheck(bool _switch)
    {
        m_CheckIcon.SetActive(_switch);
        // Hides the effect but leaves m_IsReward unchanged, so rotation goes on in the background
        // once PlayEffect has run.
        m_CircleEffect.SetActive(false);
    }

    public void PlayEffect()
    {
        m_CircleEffect.SetActive(true);
        m_IsReward = true;
    }

    private void Update()
    {
        if (!m_IsReward) return;
        m_CircleEffect.gameObject.transform.Rotate(0.0f, 0.0f, 1.0f);
    }
}
