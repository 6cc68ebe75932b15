/*
 * On Start, spawns two SwitchPoint children from the prefab, one at local x -9 set to
 * SwitchType.Right and one at local x +9 set to SwitchType.Left.
 */
using UnityEngine;

public class AmidaPoint : MonoBehaviour
{
    [SerializeField]
    private GameObject m_SwitchPoint;

    void Start()
    {
        CreatePoint();
    }

    private void CreatePoint()
    {
        GameObject rightPoint = Instantiate(m_SwitchPoint, transform.position, Quaternion.identity);
        rightPoint.transform.SetParent(transform);
        // Set as localPosition after parenting, so the offset is relative to this object.
        rightPoint.transform.localPosition = new Vector3(-9.0f, 0.0f, 0.0f);
        rightPoint.GetComponent<SwitchPoint>().SetType(SwitchType.Right);

        GameObject leftPoint = Instantiate(m_SwitchPoint, transform.position, Quaternion.identity);
        leftPoint.transform.SetParent(transform);
        leftPoint.transform.localPosition = new Vector3(9.0f, 0.0f, 0.0f);
        leftPoint.GetComponent<SwitchPoint>().SetType(SwitchType.Left);
    }
}
