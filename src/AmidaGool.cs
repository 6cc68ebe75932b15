/*
 * Shows a goal sprite chosen by number and keeps that number for the piece that reaches it. Number
 * 0 takes its sprite from the ImageLocalizer for the current language. Other numbers index
 * m_GoolSprites, so element 0 of that array is never read.
 */
using UnityEngine;
using AutoLocalization;

public class AmidaGool : MonoBehaviour {

    [SerializeField]
    private Sprite[] m_GoolSprites = new Sprite[6];

    private SpriteRenderer m_Sprite;
    private int m_GoolNumber;


    private ImageLocalizer m_Ilocal;
    // Use this for initialization
    private void Awake()
    {
        m_Sprite = GetComponent<SpriteRenderer>();
        m_Ilocal = GetComponent<ImageLocalizer>();
    }
    public int GetNumber() { return m_GoolNumber; }
    /// <summary>
    /// Awake must have run first, because the SpriteRenderer and ImageLocalizer are fetched there.
    /// </summary>
    public void SetSprite(int _number)
    {
        m_GoolNumber = _number;
        if (m_GoolNumber == 0)
        {
            m_Sprite.sprite = m_Ilocal.GetSprite(LocalizationData.Entity.CurrentLanguage);
            return;
        }

        m_Sprite.sprite = m_GoolSprites[m_GoolNumber];
    }
}
