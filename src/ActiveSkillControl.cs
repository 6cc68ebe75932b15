/*
 * Plays a skill animation: ActiveSkill fires the Active trigger and, 1.2 seconds later, the Idle
 * trigger, while ChangeSkillImage swaps the skill sprite.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ActiveSkillControl : MonoBehaviour {

    //プライベート変数
    private Animator m_Anim;
    [SerializeField]
    private Image m_SkillImages;

    private void OnEnable()
    {
        if(m_Anim == null)
        {
            m_Anim = GetComponent<Animator>();
        }
    }

    /// <summary>
    /// Run this as a coroutine; it needs the Animator that OnEnable caches.
    /// </summary>
    public IEnumerator ActiveSkill()
    {
        m_Anim.SetTrigger("Active");

        yield return new WaitForSeconds(1.2f);
        EndAnimation();
    }

    public void ChangeSkillImage(Sprite _sprite)
    {
        m_SkillImages.sprite = _sprite;
    }

    private void EndAnimation()
    {
        m_Anim.SetTrigger("Idle");
    }
}
