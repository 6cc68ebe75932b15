/*
 * Controls the tutorial mask sprite: Initialize makes it transparent on the UI layer at order 1,
 * SetMaskSeet moves it to another layer and order, and the two fades dim it to 80% black or return
 * it to clear.
 */
using System.Collections;
using UnityEngine;

public class TutorialManager : MonoBehaviour {

    //プライベート変数
    [SerializeField]
    private SpriteRenderer m_maskSeat;

    private void Start()
    {
        Initialize();
    }

    private void Update()
    {

    }

    public void Initialize()
    {
        m_maskSeat.color = Color.clear;
        m_maskSeat.sortingLayerName = "UI";
        m_maskSeat.sortingOrder = 1;
    }

    public void SetMaskSeet(string _LayerName, int _orderNumber)
    {
        m_maskSeat.sortingLayerName = _LayerName;
        m_maskSeat.sortingOrder = _orderNumber;
    }

    public IEnumerator SeatFadeIn()
    {
        float lTimer = 0;

        Color lStartColor = m_maskSeat.color;
        Color lTargetColor = new Color(0, 0, 0, 0.8f);

        // Lerps from the current color, so an interrupted fade continues from where it stopped;
        // the timer advances at three times real time, so a fade takes about a third of a second.
        while (lTimer < 1)
        {
            m_maskSeat.color = Color.Lerp(lStartColor, lTargetColor, lTimer);
            lTimer += Time.deltaTime * 3;
            yield return null;
        }
        // Sets the exact target, since the loop exits before lerping at 1.
        m_maskSeat.color = lTargetColor;
    }

    public IEnumerator SeatFadeOut()
    {
        float lTimer = 0;

        Color lStartColor = m_maskSeat.color;
        Color lTargetColor = new Color(0, 0, 0, 0);

        while (lTimer < 1)
        {
            m_maskSeat.color = Color.Lerp(lStartColor, lTargetColor, lTimer);
            lTimer += Time.deltaTime * 3;
            yield return null;
        }
        m_maskSeat.color = lTargetColor;
    }
}
