/*
 * At Start, sets this sprite's sorting once from its position through SortingLayer.SortingLayerY.
 */
using UnityEngine;

public class TatamiLayer : MonoBehaviour
{
    SpriteRenderer m_sr;

    void Start()
    {
        m_sr = GetComponent<SpriteRenderer>();
        SortingLayer.SortingLayerY(transform.position, m_sr, 0);
    }

}
