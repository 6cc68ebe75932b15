/*
 * Shows one challenge marker whose sprite tracks progress: each enable resets it to the before
 * sprite and no effect, then compares its number with the session's challenge count.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChallengeClearNumber : MonoBehaviour {

    //プライベート変数
    [SerializeField]
    private int m_ChallengeNumbers;
    [SerializeField]
    private Image m_challengeImage;
    [SerializeField]
    private Sprite m_beforeSprite;
    [SerializeField]
    private Sprite m_afterSprite;

    private Animator m_Anim;

    private void Awake()
    {
        m_Anim = GetComponent<Animator>();
    }

    // Use this for initialization
    private void OnEnable()
    {
        m_challengeImage.sprite = m_beforeSprite;
        m_Anim.SetBool("isEffect", false);
        // Example: with challengeCount 3, markers 1 and 2 show the after sprite, marker 3 plays
        // the effect, and markers 4 and up keep the before sprite.
        if (m_ChallengeNumbers < SessionAssistant.main.challengeCount)
        {
            m_challengeImage.sprite = m_afterSprite;
        }
        if(SessionAssistant.main.challengeCount == m_ChallengeNumbers)
        {
            PlayAnimation();
        }
    }

    /// <summary>
    /// アニメーションを再生するためのメソッド
    /// </summary>
    public void PlayAnimation()
    {
        // OnEnable sets this bool back to false first, so the effect can replay on each enable.
        m_Anim.SetBool("isEffect", true);
    }

    /// <summary>
    /// アニメーションイベント用
    /// </summary>
    public void ChangeSprite()
    {
        m_challengeImage.sprite = m_afterSprite;
    }
}
