/*
 * Tints this object's SpriteRenderer once at Start from one of two six-colour tables. The table is
 * chosen by ProfileAssistant flags and indexed by m_CharaNumber, which must be 0 to 5. With
 * neither flag set, the colour is left unchanged.
 */
using UnityEngine;

public class DebugPuzzleColor : MonoBehaviour
{
    [SerializeField]
    private int m_CharaNumber;
    private SpriteRenderer m_Sr;

    private Color[] pastelColor = {     //ホワイト
                                        new Color( 1f ,       1f ,    1f),
                                        //きなり
                                        new Color( 0.9882353f , 0.8352941f , 0.20784314f),
                                        //ぶどう
                                        new Color( 0.7411765f , 1f         , 0.9843137f),
                                        //みかん
                                        new Color( 1f         , 0.827451f  , 0.54901963f),
                                        //みどり
                                        new Color( 0.8117647f , 1f   , 0.5568628f),
                                        //もも
                                        new Color( 0.99607843f , 0.87058824f , 0.8784314f)
                                  };


    /// <summary>
    /// Holds the same six entries in the same order as pastelColor, so one m_CharaNumber selects
    /// the matching entry in either table.
    /// </summary>
    private Color[] animColor = { //ホワイト
                                   new Color( 1f ,       1f ,    1f),
                                   //きなり
                                   new Color( 0.9882353f , 0.6392157f , 0.24705882f),
                                  //ぶどう
                                  new Color( 0.38039216f , 0.60784316f , 0.7176471f),
                                  //みかん
                                  new Color( 1f         , 0.94509804f  , 0.46666667f),
                                  //みどり
                                  new Color( 0.827451f , 0.9490196f   , 0.3137255f),
                                  //もも
                                  new Color( 0.99607843f , 0.7490196f , 0.74509805f)
                                };


    private void Start()
    {
        GetColor();
    }

    private void GetColor()
    {
        // The colour is read only from Start, so changing the flags later recolours nothing that
        // already exists.
        m_Sr = this.GetComponent<SpriteRenderer>();

        // m_IsAnimColor picks from animColor and m_IsPastelColor picks from pastelColor. When both
        // are set, the second assignment wins.
        if(ProfileAssistant.main.m_IsAnimColor)
        {
            m_Sr.color = animColor[m_CharaNumber];
        }
        if (ProfileAssistant.main.m_IsPastelColor)
        {
            m_Sr.color = pastelColor[m_CharaNumber];
        }
    }
}
