/*
 * Keeps a fixed pool of lightning objects created as children at start and hands them out in
 * round-robin order. Each PlayLightning call positions the next pooled object between the two
 * points and wraps the index back to 0 after the last one, so with 3 objects the calls use 0, 1,
 * 2, 0.
 */
using UnityEngine;
using System.Collections.Generic;

public class ONKPLightningManager : MonoBehaviour
{
    [SerializeField]
    private GameObject m_LightningObject;

    [SerializeField]
    private int m_MaxLightningCount;

    //稲妻の管理用
    private int m_lightningNumber;

    //稲妻の数
    private List<ONKPLightningObject> m_ONKPLightnings = new List<ONKPLightningObject>();

    // Use this for initialization
    void Start()
    {
        Initialize();
    }

    //初期化
    void Initialize()
    {
        m_lightningNumber = 0;

        for (int i = 0; i < m_MaxLightningCount; i++)
        {
            //生成して自分の子供にして格納
            GameObject tmpObject = Instantiate(m_LightningObject, transform.position, Quaternion.identity);
            tmpObject.transform.SetParent(transform);
            m_ONKPLightnings.Add(tmpObject.GetComponent<ONKPLightningObject>());
        }
    }

    public void PlayLightning(Vector3 _start, Vector3 _end)
    {
        m_ONKPLightnings[m_lightningNumber].SetPosition(_start, _end);
        m_lightningNumber++;
        if (m_lightningNumber >= m_ONKPLightnings.Count)
        {
            m_lightningNumber = 0;
        }
    }
}
