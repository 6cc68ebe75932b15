/*
 * Plays a result animation chosen by comparing the score with the level's star thresholds,
 * starting from the first result sprite at zero scale. ChangeImage steps to the next sprite and
 * bursts every particle system. The ResultShot methods each play one named sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResultDrink : MonoBehaviour
{
    private Animator m_Anim;

    [SerializeField]
    private Image m_Sprite;

    [SerializeField]
    private Sprite[] m_ResultImages;

    [SerializeField]
    private ParticleSystem[] m_ResultParticles;

    private int m_ResultSpriteCount;

    void OnEnable () 
    {
        if (m_Anim == null) m_Anim = GetComponent<Animator>();

        m_ResultSpriteCount = 0;
        m_Sprite.transform.localScale = Vector3.zero;
        m_Sprite.sprite = m_ResultImages[m_ResultSpriteCount];

        // Delayed 0.1 seconds through Invoke, which finds PlayAnimation by its name string, so
        // renaming the method breaks this call.
        Invoke("PlayAnimation", 0.1f);
	}

    private void PlayAnimation()
    {
        // Thresholds are checked from highest to lowest; with thresholds of 1000 and 2000, a score
        // of 1500 fires Result2.
        if(SessionAssistant.main.score >= LevelProfile.main.thirdStarScore)
        {
            m_Anim.SetTrigger("Result3");
        }
        else if(SessionAssistant.main.score >= LevelProfile.main.secondStarScore)
        {
            m_Anim.SetTrigger("Result2");
        }
        else
        {
            m_Anim.SetTrigger("Result1");
        }
    }

    public void ChangeImage()
    {
        // Each call advances one sprite, and the count resets only in OnEnable, so it must stay
        // below m_ResultImages.Length.
        m_ResultSpriteCount++;
        m_Sprite.sprite = m_ResultImages[m_ResultSpriteCount];
        BurstParticle();
    }


    public void ResultShot1()
    {
        AudioAssistant.Shot("Result1");
    }

    public void ResultShot2()
    {
        AudioAssistant.Shot("Result2");
    }

    public void ResultShot3()
    {
        AudioAssistant.Shot("Result3");
    }


    private void BurstParticle()
    {
        foreach(var p in m_ResultParticles)
        {
            p.Play();
        }
    }
}
