/*
 * Fades a black full-image overlay from opaque to clear over 0.5 seconds, for example alpha 0.5 at
 * 0.25 seconds. It then sets the alpha to exactly 0 and destroys this object.
 */
using System.Collections;
using System.Collections.Generic;
using AutoLocalization;
using UnityEngine;
using UnityEngine.UI;

public class FirstLoadCanvas : MonoBehaviour
{
    [SerializeField]
    private Image m_FirstLoadImage;

    void Start()
    {
        StartCoroutine(FadeInCoroutine());
    }

    private IEnumerator FadeInCoroutine()
    {
        float timer = 0.0f;
        float limit = 0.5f;

        while(timer < limit)
        {
            m_FirstLoadImage.color = new Color(0.0f, 0.0f, 0.0f, 1.0f - (timer / limit));
            timer += Time.deltaTime;
            yield return null;
        }
        m_FirstLoadImage.color = new Color(0.0f, 0.0f, 0.0f, 0.0f);
        Destroy(gameObject);
    }
}
