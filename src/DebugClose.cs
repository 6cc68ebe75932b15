/*
 * DeleateObjects destroys every object in m_objects and then this component's own game object.
 */
using UnityEngine;

public class DebugClose : MonoBehaviour {

    //プライベート変数
    [SerializeField]
    private GameObject[] m_objects;

    public void DeleateObjects()
    {
        foreach(GameObject obj in m_objects)
        {
            Destroy(obj);
        }
        Destroy(gameObject);
    }
}
