/*
 * Holds per-companion sprite lists set in the Inspector and returns them by index, so booster code
 * can fetch a skill sprite or a death-animation list with a SkillAnimationNameType value cast to
 * int.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SitoAnimationAssistant : MonoBehaviour
{
    public static SitoAnimationAssistant main;

    /// <summary>
    /// Companion index of each skill: the booster's pickNumber and its "salmon" key number.
    /// </summary>
    public enum SkillAnimationNameType
    {
        Bomb = 0,
        Hline = 1,
        Vline = 2,
        PickUp = 3,
        Hamster = 4,
        Rainbow = 5
    }

    [SerializeField]
    private List<SitoAnimList> m_SitoList = new List<SitoAnimList>();

    [SerializeField]
    private List<Sprite> m_SkillSito = new List<Sprite>();

    [Serializable]
    public class SitoAnimList
    {
        public List<Sprite> Sito = new List<Sprite>();

        public SitoAnimList(List<Sprite> sito)
        {
            Sito = sito;
        }
    }

    void Awake(){
        main = this;
    }

    /// <summary>
    /// Both getters index the serialized lists directly; a number outside a list's range makes List
    /// throw ArgumentOutOfRangeException.
    /// </summary>
    public Sprite GetSkillSitoSprite(int _number)
    {
        return m_SkillSito[_number];
    }
    public List<Sprite> GetSitoAnimList(int _number)
    {
        return m_SitoList[_number].Sito;
    }
}
