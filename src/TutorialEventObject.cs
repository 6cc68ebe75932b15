/*
 * Holds two one-shot callbacks, an action and a finish handler: the Set methods replace any stored
 * callback, and each Play method invokes it and clears it, so repeated calls do nothing until a
 * new callback is set.
 */
using UnityEngine;
using UnityEngine.Events;

public class TutorialEventObject : MonoBehaviour {

    //パブリック変数
    public delegate void TutorialAction();
    public delegate void TutorialFinish();

    public UnityAction m_TutorialAction;
    public UnityAction m_TutorialFinish;

    /// <summary>
    /// アクションメソッドを登録する
    /// </summary>
    /// <param name="_action"></param>
    public void TutorialActionSet(UnityAction _action)
    {
        m_TutorialAction = _action;
    }

    /// <summary>
    /// 終了時メソッドを登録する
    /// </summary>
    /// <param name="_finish"></param>
    public void TutorialFinishSet(UnityAction _finish)
    {
        m_TutorialFinish = _finish;
    }

    /// <summary>
    /// アクションメソッドをコールする
    /// </summary>
    public void TutorialActionPlay()
    {
        // Cleared after the call so the action runs at most once per registration; an empty slot
        // is skipped.
        if(m_TutorialAction != null)
        {
            m_TutorialAction();
            m_TutorialAction = null;
        }
    }

    /// <summary>
    /// ゲーム終了時に該当レベルのチュートリアルが実行できてればコルする
    /// </summary>
    public void TutorialFinishPlay()
    {
        if (m_TutorialFinish != null)
        {
            m_TutorialFinish();
            m_TutorialFinish = null;
        }
    }
}
