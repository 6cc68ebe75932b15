/*
 * Shows a random subset of this object's children. Creare caches and hides them once, and
 * RandamActiveChild can then be called again to draw a new subset.
 */
using System.Collections.Generic;
using UnityEngine;

public class AmidaCreate : MonoBehaviour
{
    public bool m_active;

    private List<GameObject> m_childObject = new List<GameObject>();

    // Use this for initialization
    public void Creare()
    {
        GetChild();
        RandamActiveChild();
    }
    void GetChild()
    {
        foreach (Transform child in transform)
        {
            m_childObject.Add(child.gameObject);
            child.gameObject.SetActive(false);
        }
    }
    public void RandamActiveChild()
    {
        foreach (var child in m_childObject)
        {
            child.SetActive(false);
        }

        foreach (var child in m_childObject)
        {
            // Two neighbouring children are never both active: after one turns on, m_active makes
            // the next one stay hidden. m_active is public and is not cleared before the loop, so
            // a true value left from the previous call skips the first child.
            if (m_active)
            {
                m_active = false;
                continue;
            }
            // Range(0, 3) returns 0, 1 or 2, and only 0 keeps the child off, so each child that is
            // not skipped turns on with chance 2 in 3.
            int randomNumber = Random.Range(0, 3);
            if (randomNumber < 1)
            {
                child.SetActive(false);
            }
            else
            {
                child.SetActive(true);
                m_active = true;
            }
        }
    }
}
