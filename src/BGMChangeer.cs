/*
 * Starts the background music track named in m_PlayBGM each time this object is enabled.
 */
using UnityEngine;

public class BGMChangeer : MonoBehaviour
{
    //プライベート変数
    [SerializeField]
    private string m_PlayBGM;

    void OnEnable()
    {
        PlayMusic();
    }

    /// <summary>
    /// ゲームのBGMを取得して再生
    /// </summary>
    private void PlayMusic()
    {
        AudioAssistant.main.PlayMusic(m_PlayBGM);
    }
}
