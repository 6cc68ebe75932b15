/*
 * Builds a board at Start: eight AmidaCreate rows stacked downward, six AmidaCharacter entries
 * across the top, the goal objects found under m_AmidaGoolParent, and a pick marker above the
 * first character. Start's order matters because CreatePick indexes m_AmidaCharacters, so
 * CreateCharacter must run before it. NextPick, PreviousPick and ResetPick move the marker between
 * characters, wrapping at both ends. PlayAllAmidaChara attaches the marker to the picked
 * character, starts every character moving and scrolls the camera down. It then polls until every
 * character has stopped, maps the pick index to Sito and that character's goal number to
 * FortuneType, and loads a fortune with a random variant from 0 to 4.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AmidaObject : MonoBehaviour
{
    [SerializeField]
    private GameObject m_AmidaCharacter;
    [SerializeField]
    private GameObject m_AmidaCreate;
    [SerializeField]
    private GameObject m_AmidaPickObject;
    [SerializeField]
    private GameObject m_AmidaGoolParent;
    /// <summary>
    /// Characters start at local (-2.5, 10.25) and step one unit right, so the six entries sit at x
    /// = -2.5, -1.5, -0.5, 0.5, 1.5, 2.5.
    /// </summary>
    private readonly Vector3 StartPosition = new Vector3(-2.5f, 10.25f, 0.0f);
    private readonly Vector3 Interval = new Vector3(1.0f, 0.0f, 0.0f);
    private readonly int EntryNumber = 6;
    /// <summary>
    /// Rows start at local y 9 and step one unit down, so the eight rows sit at y = 9, 8, ... 2.
    /// </summary>
    private readonly Vector3 AmidaStartPosition = new Vector3(0.0f, 9.00f, 0.0f);
    private readonly Vector3 AmidaInterval = new Vector3(0.0f, -1.0f, 0.0f);
    private readonly int AmidaNumber = 8;

    private List<AmidaCreate> m_AmidaCreateList = new List<AmidaCreate>();
    private List<AmidaCharacter> m_AmidaCharacters = new List<AmidaCharacter>();
    private List<AmidaGool> m_AmidaGoolObjects = new List<AmidaGool>();

    private GameObject m_PickObject;
    /// <summary>
    /// Index into m_AmidaCharacters that picks the character; the pick methods keep it in 0 to
    /// Count-1.
    /// </summary>
    private int m_PickNumber;

    void Start()
    {
        GetAmidaCreate();
        GetAmidaGoolObject();
        AmidaAlgorithm();
        CreateCharacter();
        CreatePick();
    }

    private void CreatePick()
    {
        // The marker floats 0.5 units above the character at index 0; this needs CreateCharacter
        // to have filled the list already.
        m_PickObject = Instantiate(m_AmidaPickObject, Vector3.zero, Quaternion.identity);
        m_PickNumber = 0;
        m_PickObject.transform.position = m_AmidaCharacters[m_PickNumber].gameObject.transform.position + new Vector3(0.0f, 0.5f, 0.0f);
    }

    public void ResetPick()
    {
        // Reparenting back to this object undoes PlayAllAmidaChara, which parents the marker to
        // the picked character, before the marker is moved again.
        m_PickObject.transform.SetParent(transform);
        m_PickNumber = 0;
        m_PickObject.transform.position = m_AmidaCharacters[m_PickNumber].gameObject.transform.position + new Vector3(0.0f, 0.5f, 0.0f);
    }

    public void NextPick()
    {
        m_PickNumber++;
        // Wraps forward: with six characters, index 5 becomes 6 and then 0.
        if(m_PickNumber >= m_AmidaCharacters.Count)
        {
            m_PickNumber = 0;
        }
        m_PickObject.transform.position = m_AmidaCharacters[m_PickNumber].gameObject.transform.position + new Vector3(0.0f, 0.5f, 0.0f);
    }

    public void PreviousPick()
    {
        m_PickNumber--;
        if(m_PickNumber < 0)
        {
            // Wraps backward: index 0 becomes -1 and then Count-1, which is 5 with six characters.
            m_PickNumber = m_AmidaCharacters.Count - 1;
        }
        m_PickObject.transform.position = m_AmidaCharacters[m_PickNumber].gameObject.transform.position + new Vector3(0.0f, 0.5f, 0.0f);
    }

    private void CreateCharacter()
    {
        Vector3 characterPos = StartPosition;
        for(int i = 0;i < EntryNumber;i++)
        {
            GameObject charaGO = Instantiate(m_AmidaCharacter, Vector3.zero, Quaternion.identity);
            charaGO.transform.SetParent(transform);
            charaGO.transform.localPosition = characterPos;

            AmidaCharacter c = charaGO.GetComponent<AmidaCharacter>();
            c.SetSprite(i);
            m_AmidaCharacters.Add(c);
            characterPos += Interval;
        }
    }

    private void GetAmidaCreate()
    {
        Vector3 amidaPos = AmidaStartPosition;
        for(int y = 0; y < AmidaNumber;y++)
        {
            GameObject amidaGO = Instantiate(m_AmidaCreate, Vector3.zero, Quaternion.identity);
            amidaGO.transform.SetParent(transform);
            amidaGO.transform.localPosition = amidaPos;

            m_AmidaCreateList.Add(amidaGO.GetComponent<AmidaCreate>());
            amidaPos += AmidaInterval;
        }
    }

    private void AmidaAlgorithm()
    {
        bool flag = false;
        foreach (AmidaCreate a in m_AmidaCreateList)
        {
            // Alternates the flag: rows 0, 2, 4 and 6 get m_active true and rows 1, 3, 5 and 7 get
            // false, before each row's Creare runs.
            a.m_active = !flag;
            flag = !flag;
            a.Creare();
        }   
    }

    private void ShuffleGool()
    {
        // Sprite indices 0 to 5 are drawn without replacement, each used index being removed, so
        // no two goal objects get the same index.
        List<int> goolNumbers = new List<int>();
        for(int i = 0;i < 6;i++)
        {
            goolNumbers.Add(i);
        }

        foreach (AmidaGool a in m_AmidaGoolObjects)
        {
            int random = UnityEngine.Random.Range(0, goolNumbers.Count);
            a.SetSprite(goolNumbers[random]);
            goolNumbers.RemoveAt(random);
        }
    }

    private void GetAmidaGoolObject()
    {
        // Only direct children of m_AmidaGoolParent are visited, in hierarchy order.
        foreach (Transform child in m_AmidaGoolParent.transform)
        {
            m_AmidaGoolObjects.Add(child.GetComponent<AmidaGool>());
        }
    }

    public void ResetAllAmidaChara()
    {
        foreach (AmidaCharacter a in m_AmidaCharacters)
        {
            a.ResetPosition();
        }
        // Uses the same alternating pattern as AmidaAlgorithm, but calls RandamActiveChild on each
        // row instead of Creare.
        bool flag = false;
        foreach (AmidaCreate a in m_AmidaCreateList)
        {
            a.m_active = !flag;
            flag = !flag;
            a.RandamActiveChild();
        }

        ShuffleGool();
        ResetPick();
    }

    public void PlayAllAmidaChara()
    {
        // Parenting comes first so the marker travels with the picked character; the camera scroll
        // and the completion check then run side by side.
        m_PickObject.transform.SetParent(m_AmidaCharacters[m_PickNumber].gameObject.transform);
        foreach (AmidaCharacter a in m_AmidaCharacters)
        {
            a.PlayMove();
        }
        StartCoroutine(StartScrollCamera());
        StartCoroutine(CheckAllAmidaChara());
    }

    IEnumerator CheckAllAmidaChara()
    {
        bool gool = false;
        // A character's flag latches true the first time GetIsStart returns false and is never
        // cleared, so the loop ends once every character has reported this on some poll.
        bool[] AllCharacterFlag = new bool[m_AmidaCharacters.Count];

        while(true)
        {
            //すべてのキャラクターのフラグを確認
            gool = true;
            for(int i = 0;i < m_AmidaCharacters.Count;i++)
            {
                if (!m_AmidaCharacters[i].GetIsStart())
                {
                    AllCharacterFlag[i] = true;
                }
            }

            //確認フラグが一つでも折れているか確認
            foreach (bool flag in AllCharacterFlag)
            {
                if (!flag)
                {
                    gool = false;
                }
            }

            if(gool)
            {
                break;
            }
            // Polls once a second, so the result can lag up to one second behind the last
            // character stopping.
            yield return new WaitForSeconds(1.0f);
        }


        Debug.Log(m_AmidaCharacters[m_PickNumber].GetGollNumber());

        Sito fortuneSito = (Sito)Enum.ToObject(typeof(Sito), m_PickNumber);
        // The pick index chooses the Sito value and the picked character's goal number chooses the
        // FortuneType.
        FortuneType fortuneType = (FortuneType)Enum.ToObject(typeof(FortuneType),m_AmidaCharacters[m_PickNumber].GetGollNumber());
        // Random.Range with ints excludes the upper bound, so rnd is 0 to 4.
        int rnd = UnityEngine.Random.Range(0, 5);

        FortuneAssistant.main.LoadFortuneCSV(fortuneSito, fortuneType, rnd);
    }

    IEnumerator StartScrollCamera()
    {
        GameObject cam = Camera.main.gameObject;
        Vector3 startPos = cam.transform.position;
        // The target is 7 units below the start (-7.5 + 0.5).
        Vector3 endPos = cam.transform.position + new Vector3(0.0f, -7.5f + 0.5f, 0.0f);

        while (cam.transform.position.y > endPos.y)
        {
            // The step is 0.02 per frame, not per second, so the 7 units take 350 frames, about
            // 5.8 seconds at 60 fps; the final assignment snaps away any overshoot.
            cam.transform.position += new Vector3(0.0f, -0.02f, 0.0f);
            yield return null;
        }

        Debug.Log("End");
        cam.transform.position = endPos;
    }
}
