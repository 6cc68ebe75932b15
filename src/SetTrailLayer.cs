/*
 * At Start, puts this object's TrailRenderer on the "Chips" sorting layer at order 10.
 */
using UnityEngine;


public class SetTrailLayer : MonoBehaviour
{
    TrailRenderer m_trail;

    void Start()
    {
        m_trail = GetComponent<TrailRenderer>();
        m_trail.sortingLayerName = "Chips";
        m_trail.sortingOrder = 10;
    }
}
