using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using NCMB;

/// <summary>
/// Debug helper. On Right Shift it pages through RANKING by descending score, 10 records at a time,
/// until the player's UUID is found, the pages run out or a query fails, then logs the rank.
/// </summary>
public class DebugMyRanking : MonoBehaviour
{
    int currentRank;
    bool IsFetching = false;
    // True while no lookup runs.
    bool IsFetched = true;
    int m_Skip;

    // Start is called just before any of the
    // Update methods is called the first time.
    void Start()
    {
        IsFetching = false;
        IsFetched = true;
        m_Skip = 0;
    }

    // Update is called once per frame
    void Update()
    {
        GetMyRanking();
    }

    void GetMyRanking()
    {
        if (Input.GetKeyDown(KeyCode.RightShift) && IsFetched)
        {
            StartCoroutine(GetAllRanker());
        }
    }

    public void fetchRank(int _currentScore)
    {
        NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>("RANKING");

        // The rank is the count of higher scores plus one.
        query.WhereGreaterThan("RANKINGSCORE", _currentScore);
        query.CountAsync((int count, NCMBException e) =>
        {
            if (e != null)
            {
                //取得に失敗
                Debug.Log("取得失敗");
            }
            else
            {
                //取得に成功
                currentRank = count + 1;
            }
        });
    }

    private IEnumerator GetAllRanker()
    {
        IsFetched = false;
        m_Skip = 0;

        List<int> intList = new List<int>();

        // Each pass requests one page and waits until the callback clears IsFetching. The loop
        // ends once the UUID has been seen, a page comes back short or a query fails.
        while (!IsFetched)
        {
            RankGetter(intList);
            while (IsFetching)
            {
                yield return null;
            }
            Debug.Log("繰り返し");
        }
        PrintRank(intList);
    }

    private void PrintRank(List<int> _list)
    {
        Debug.Log(_list.Count + "人");
        for (int i = 0; i < _list.Count; i++)
        {
            // The list holds a 0 for each record and a 1 for the player's. The index is
            // zero-based, so one is added: third place logs 3.
            if (_list[i] == 1)
            {
                Debug.Log("私の名前は : " + UserAssistant.main.GetPlayerName());
                Debug.Log("私のランクは : " + (i + 1));
            }
        }
    }

    public void RankGetter(List<int> _list)
    {
        IsFetching = true;
        NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>("RANKING");
        string myUUID = UserAssistant.main.GetUUID();
        // Set for each page. m_Skip moves on by 10 only when the player was not on the page just
        // read.
        bool isFound = false;
        //降順に並び替え
        query.OrderByDescending("RANKINGSCORE");
        //制限つける
        query.Limit = 10;
        Debug.Log("Skip:" + m_Skip);
        query.Skip = m_Skip;

        query.FindAsync(delegate (List<NCMBObject> objList, NCMBException e)
        {
            if (e != null)
            {
                //検索失敗
                IsFetched = true;
                IsFetching = false;
            }
            else
            {
                //検索成功
                foreach (NCMBObject obj in objList)
                {
                    // The UUID is compared as a string.
                    string uuid = System.Convert.ToString(obj["UUID"]);
                    if (myUUID == uuid)
                    {
                        _list.Add(1);
                        isFound = true;
                        IsFetched = true;
                    }
                    else
                    {
                        _list.Add(0);
                    }
                }

                if (!isFound)
                {
                    m_Skip += 10;
                    // A short page is the last one: the UUID is not in the ranking.
                    IsFetched = objList.Count < 10;
                }
                IsFetching = false;
            }
        });

    }

}
