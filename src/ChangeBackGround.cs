/*
 * Sets the shared field background to this object's sprite whenever the object is enabled, and
 * logs the change.
 */
using UnityEngine;

public class ChangeBackGround : MonoBehaviour {

    //パブリック変数
    public Sprite m_BackGround;

    void OnEnable()
    {
        Change();
    }

    /// <summary>
    /// 背景を切り替えるメソッド
    /// </summary>
    private void Change()
    {
        FieldBackground.background = m_BackGround;
        Debug.Log("ChangeScene");
    }
}
