/*
 * Awards one random item each time this object is enabled: it picks an index among the thresholds
 * the player's clear level has reached, shows that index's sprite, adds one to the matching salmon
 * counter and saves the profile to the device.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ChallengeUnlock : MonoBehaviour {

    //プライベート変数
    [SerializeField]
    private Image m_SitoImage;
    [SerializeField]
    private int[] m_SitoNumbers;

    private List<int> m_SitoNumberList = new List<int>();

    private void OnEnable()
    {
        RandomGetSito();
    }

    /// <summary>
    /// 紫土をランダムで追加
    /// </summary>
    private void RandomGetSito()
    {
        int lRand = RandomRange();
        m_SitoImage.sprite = SitoAnimationAssistant.main.GetSkillSitoSprite(lRand);
        string lKey = "salmon" + lRand;
        ProfileAssistant.main.local_profile[lKey] += 1;
        UserProfileUtils.WriteProfileOnDevice(ProfileAssistant.main.local_profile);
    }


    /// <summary>
    /// クリア数が入っているリストから当たるものをランダムで生成する
    /// </summary>
    /// <returns>リストの番号</returns>
    private int RandomRange()
    {
        int clearLevel = ProfileAssistant.main.local_profile.clear_level;
        int sitoIndex = 0;
        m_SitoNumberList.Clear();
        // Scans thresholds from the start and stops at the first one not met, so they must be in
        // ascending order; e.g. thresholds 0, 5, 10, 20 with clear level 12 collect indexes 0, 1,
        // 2.
        for(int count = 0; count < m_SitoNumbers.Length; count++)
        {
            //クリア数がリストの中の数を超えていれば
            if(clearLevel >= m_SitoNumbers[count])
            {
                m_SitoNumberList.Add(count); //配列のIndex番号を配列に格納
                Debug.Log(count + "を追加します");
            }
            //超えていなければそこでStopして当たるものをランダムで求める
            else
            {
                break;
            }
        }
        foreach(int number in m_SitoNumberList)
        {
            Debug.Log(number + "が入っています");
        }
        // Uniform pick among the collected indexes; the clear level must meet at least the first
        // threshold so the list is not empty.
        int listIndex = Random.Range(0, m_SitoNumberList.Count);
        sitoIndex = m_SitoNumberList[listIndex];
        Debug.Log("選出された数字は " + sitoIndex + "です");
        return sitoIndex;
    }
}
