/*
 * Fills a gauge as counts are added, up to a limit of 225, and keeps an open animation on for one
 * second after each addition. Update advances a timer toward NYAME_TIME, and the Animator's Open
 * bool stays true while the timer is below it. Reaching the limit sets a skill flag that blocks
 * further additions until Reset clears it.
 */
using UnityEngine;
using UnityEngine.UI;

public class NyameCounter : MonoBehaviour
{
    /*---定数---*/
    const float NYAME_LIMIT = 225.0f;
    const float NYAME_TIME = 1.0f;

    /*---変数---*/
    [SerializeField]
    private Image m_NyameGaugeBack;

    [SerializeField]
    private Image m_NyameGauge;
    private Animator m_NyameAnim;

    private float m_NyameCounter;

    private float m_NyameTimer;

    private bool m_IsSkill;

    void Start()
    {
        m_NyameAnim = GetComponent<Animator>();
        m_IsSkill = false;
    }

    void Update()
    {
        NyameOpenTimer();
    }

    void OnEnable()
    {
        m_NyameTimer = NYAME_TIME;
        SetGaugeVisible(true);
    }

    //カウンターを開けとく
    void NyameOpenTimer()
    {
        if (m_NyameTimer < NYAME_TIME)
        {
            m_NyameTimer += Time.deltaTime;

            SwitchNyamecon(true);
        }
        else
        {
            SwitchNyamecon(false);
        }
    }

    //キャラを開く
    void SwitchNyamecon(bool _switch)
    {
        m_NyameAnim.SetBool("Open", _switch);
    }
    //カウントゲージの動き
    void UpdateGauge()
    {
        // Fill is the counter divided by the limit, so a counter of 90 gives 0.4.
        m_NyameGauge.fillAmount = m_NyameCounter / NYAME_LIMIT;
    }

    //リセット
    public void Reset()
    {
        m_NyameGauge.fillAmount = 0;
        m_NyameCounter = 0;
        m_NyameTimer = NYAME_TIME;
        m_IsSkill = false;
        UpdateGauge();

    }

    //ゲージ
    public void AddNyameCounter(int _count)
    {
        //ニャミ技発動中は入らないように
        if (m_IsSkill)
        {
            return;
        }

        //クリアしていたら入らないように
        if (SessionAssistant.main.m_targetIsReached)
        {
            return;
        }

        // Restarting the timer at zero keeps the open animation on for the next second.
        m_NyameTimer = 0f;
        m_NyameCounter += _count;
        if (m_NyameCounter >= NYAME_LIMIT)
        {
            // Clamped so the fill never passes 1; for example, 200 plus 40 stores 225.
            m_NyameCounter = NYAME_LIMIT;
            m_IsSkill = true;
        }

        UpdateGauge();
    }

    public void SetGaugeVisible(bool _switch)
    {
        m_NyameGauge.enabled = _switch;
        m_NyameGaugeBack.enabled = _switch;
    }

    public bool GetNyameCountLimit()
    {
        if (m_NyameCounter >= NYAME_LIMIT)
        {
            return true;
        }

        return false;
    }
}
