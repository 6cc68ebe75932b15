/*
 * Copies m_sprite's sortingOrder to this object's renderer every frame, so both share the same
 * order.
 */
using UnityEngine;

public class SetTargetLayer : MonoBehaviour
{
    [SerializeField] SpriteRenderer m_sprite;
    SpriteRenderer m_mySpriteRenderer;

    void Start()
    {
        m_mySpriteRenderer = GetComponent<SpriteRenderer>();
    }

    void Update()
    {
        m_mySpriteRenderer.sortingOrder = m_sprite.sortingOrder;
    }
}
