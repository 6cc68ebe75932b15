/*
 * Holds a SwitchType for a spawned point and resets its scale to one on Start.
 */
using UnityEngine;

public class SwitchPoint : MonoBehaviour
{
    public SwitchType m_type;

    void Start()
    {
        // Start does not touch m_type, so a value set through SetType right after Instantiate is
        // kept.
        transform.localScale = Vector3.one;
    }

    public void SetType(SwitchType _type)
    {
        m_type = _type;
    }

    public SwitchType GetSwitchType()
    {
        return m_type;
    }
}
