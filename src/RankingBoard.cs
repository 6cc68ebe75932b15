/*
 * Drives a five-row ranking board. On enable it submits the local clear level as a score, waits
 * for the send to finish, fetches the ranking and the player's neighbors, then fills the rows. The
 * paging methods move a viewed rank through the full list and refetch neighbors around it.
 * SetNeiRanker and SetTopRanker turn the ranking singleton's lists into row text, each blanking
 * every row first and showing the localized none text past the end of the data.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using AutoLocalization;

public class RankingBoard : MonoBehaviour
{
    public Text m_SwitchRankingName;
    public Text m_SwitchRankingTitle;
    /// <summary>
    /// scoreText and nameText are paired by index, and every loop walks scoreText.Length while
    /// indexing nameText the same way, so both arrays need the same length.
    /// </summary>
    public Text[] scoreText = new Text[5];
    public Text[] nameText = new Text[5];
    private const string RANKING_KEY = "RANKING";

    private bool m_IsRankSwitch;

    /// <summary>
    /// Rank around which neighbors are shown; it starts at currentRank after loading, and the
    /// paging methods clamp it.
    /// </summary>
    private int m_ViewRank;
    /// <summary>
    /// False until the first page move after enable; the first move jumps 8 ranks and later moves
    /// jump 7.
    /// </summary>
    private bool m_FirstMove;


    private void OnEnable()
    {
        m_FirstMove = false;
        // Cleared before sending so RankingCoroutine waits for this send rather than an earlier
        // one.
        RankingAssistant.main.m_IsRankingSend = false;
        RankingAssistant.main.SendRankingScore(RANKING_KEY, ProfileAssistant.main.local_profile.clear_level);
        m_IsRankSwitch = false;
        StartCoroutine(RankingCoroutine(RANKING_KEY, ProfileAssistant.main.local_profile.clear_level));
    }

    private IEnumerator RankingCoroutine(string _rankName, int _rankScore)
    {
        RankingAssistant.main.ResetRank();
        LoadingText();
        var timer = 0.0f;
        var limit = 5.0f;
        // Polls once per frame; after 5 seconds without the send flag the coroutine ends and the
        // rows keep the loading text.
        while(!RankingAssistant.main.m_IsRankingSend)
        {
            timer += Time.deltaTime;
            if(timer > limit)
            {
                yield break;
            }

            yield return null;
        }

        // The full ranking fetch must finish before neighbors around the player's id are computed.
        yield return StartCoroutine(RankingAssistant.main.NewGetRanker(_rankName));
        RankingAssistant.main.FetchNeighbors(UserAssistant.main.GetUUID());
        m_ViewRank = RankingAssistant.main.currentRank;
        DisplayRanking();
    }

    /// <summary>
    /// Refetches the ranking without sending a score or waiting on the send flag, then fills the
    /// rows and sets a fixed title.
    /// </summary>
    private IEnumerator SelectRankRankingCoroutine(string _rankName, int _rankScore, int _rank)
    {
        RankingAssistant.main.ResetRank();
        LoadingText();

        yield return StartCoroutine(RankingAssistant.main.NewGetRanker(_rankName));

        RankView();
    }

    public void DisplayRanking()
    {
        RankChange();
    }

    public void NextViewRanking()
    {
        // Paging needs the whole list fetched; moving down from rank 20 gives 12 on the first
        // move, then 5, then clamps to 1.
        if (!RankingAssistant.main.m_allfetch) return;

        if (m_ViewRank <= 1) return;

        if (!m_FirstMove)
        {
            m_ViewRank -= 8;
            m_FirstMove = true;
        }
        else
        {
            m_ViewRank -= 7;
        }

        if (m_ViewRank <= 1)
        {
            m_ViewRank = 1;
        }

        // The ranking singleton rebuilds its neighbor list around m_ViewRank, and SetNeiRanker
        // then redraws the rows from rRankers.
        RankingAssistant.main.FetchSelectRankNeighbors(m_ViewRank);
        SetNeiRanker();
    }

    public void PreviosViewRanking()
    {
        if (!RankingAssistant.main.m_allfetch) return;

        // This mirrors NextViewRanking toward the end of the list; with 30 entries, starting from
        // 20 the first move gives 28 and the next clamps to 29.
        if (m_ViewRank >= RankingAssistant.main.allRankers.Count - 1) return;

        if (!m_FirstMove)
        {
            m_ViewRank += 8;
            m_FirstMove = true;
        }
        else
        {
            m_ViewRank += 7;
        }
        if (m_ViewRank >= RankingAssistant.main.allRankers.Count - 1)
        {
            m_ViewRank = RankingAssistant.main.allRankers.Count - 1;
        }

        RankingAssistant.main.FetchSelectRankNeighbors(m_ViewRank);
        SetNeiRanker();
    }

    private void RankChange()
    {
        SetNeiRanker();
        m_SwitchRankingName.text = "上位ランキングへ";
        m_SwitchRankingName.color = new Color(1.0f, 1.0f, 0.5f);
        m_SwitchRankingTitle.text = SingletonScriptableObject<LocalizationData>.Entity.GetLocalizedText(LocalizedTextKey.RK_RankingLevelRank);
    }
    private void RankView()
    {
        SetNeiRanker();
        m_SwitchRankingName.text = "上位ランキングへ";
        m_SwitchRankingName.color = new Color(1.0f, 1.0f, 0.5f);
        m_SwitchRankingTitle.text = "マイランキング";
    }

    private void LoadingText()
    {
        for (int i = 0; i < scoreText.Length; i++)
        {
            scoreText[i].text = string.Empty;
            nameText[i].text = SingletonScriptableObject<LocalizationData>.Entity.GetLocalizedText(LocalizedTextKey.RK_RankingLoading);
            scoreText[i].color = Color.white;
            nameText[i].color = Color.white;
        }
    }

    /// <summary>
    /// Equal scores share a rank, and the rank rises by one for each new score. Example: scores 50,
    /// 50, 40 show ranks 1, 1, 2. An empty topRankers shows the "none" text in every row.
    /// </summary>
    public void SetTopRanker()
    {
        int rank = 0;
        // Seeded with the first score so the first row never increments rank, and the shown number
        // is 1 + rank.
        int beforeRank = RankingAssistant.main.topRankers.Count > 0 ? RankingAssistant.main.topRankers[0].score : 0;


        ResetRank();
        for (int i = 0; i < scoreText.Length; i++)
        {
            if (RankingAssistant.main.topRankers.Count <= i)
            {
                scoreText[i].text = SingletonScriptableObject<LocalizationData>.Entity.GetLocalizedText(LocalizedTextKey.RK_RankingNone);
                nameText[i].text = SingletonScriptableObject<LocalizationData>.Entity.GetLocalizedText(LocalizedTextKey.RK_RankingNone);
                continue;
            }

            if (beforeRank != RankingAssistant.main.topRankers[i].score)
            {
                rank++;
            }

            beforeRank = RankingAssistant.main.topRankers[i].score;
            scoreText[i].text = SingletonScriptableObject<LocalizationData>.Entity.GetLocalizedText(LocalizedTextKey.RK_RankingFirstRank) + (1 + rank) + SingletonScriptableObject<LocalizationData>.Entity.GetLocalizedText(LocalizedTextKey.RK_RankingRank) + "[" + RankingAssistant.main.topRankers[i].score + "]";
            nameText[i].text = RankingAssistant.main.topRankers[i].rankName;
        }
    }

    //名前変えるかどうか
    public void ChangeName(int _count)
    {
        // Only the row flagged as the player's own opens the name page; _count indexes rRankers
        // directly, so it must be below its Count.
        if (!RankingAssistant.main.rRankers[_count].myRank)
        {
            return;
        }

        UIAssistant.main.ShowPage("Name");
    }

    public void SetNeiRanker()
    {
        ResetRank();
        for (int i = 0; i < scoreText.Length; i++)
        {
            if (RankingAssistant.main.rRankers.Count <= i)
            {
                scoreText[i].text = SingletonScriptableObject<LocalizationData>.Entity.GetLocalizedText(LocalizedTextKey.RK_RankingNone);
                nameText[i].text = SingletonScriptableObject<LocalizationData>.Entity.GetLocalizedText(LocalizedTextKey.RK_RankingNone);
                continue;
            }

            scoreText[i].text = SingletonScriptableObject<LocalizationData>.Entity.GetLocalizedText(LocalizedTextKey.RK_RankingFirstRank) + RankingAssistant.main.rRankers[i].rank + SingletonScriptableObject<LocalizationData>.Entity.GetLocalizedText(LocalizedTextKey.RK_RankingRank) + "[" + RankingAssistant.main.rRankers[i].score + "]";
            nameText[i].text = RankingAssistant.main.rRankers[i].name;

            // The player's own row is tinted, and every other row is set back to white.
            if (RankingAssistant.main.rRankers[i].myRank)
            {
                scoreText[i].color = new Color(0.9019608f, 1.0f, 0.54901963f);
                nameText[i].color = new Color(0.9019608f, 1.0f, 0.54901963f);
            }
            else
            {
                scoreText[i].color = new Color(1.0f, 1.0f, 1.0f);
                nameText[i].color = new Color(1.0f, 1.0f, 1.0f);
            }

            
        }
    }

    /// <summary>
    /// Fills rows like the parameterless overload but adds no own-row tint, so every row keeps the
    /// white set by ResetRank.
    /// </summary>
    public void SetNeiRanker(int _rank)
    {
        ResetRank();
        for (int i = 0; i < scoreText.Length; i++)
        {
            if (RankingAssistant.main.rRankers.Count <= i)
            {
                scoreText[i].text = SingletonScriptableObject<LocalizationData>.Entity.GetLocalizedText(LocalizedTextKey.RK_RankingNone);
                nameText[i].text = SingletonScriptableObject<LocalizationData>.Entity.GetLocalizedText(LocalizedTextKey.RK_RankingNone);
                continue;
            }

            scoreText[i].text = SingletonScriptableObject<LocalizationData>.Entity.GetLocalizedText(LocalizedTextKey.RK_RankingFirstRank) + RankingAssistant.main.rRankers[i].rank + SingletonScriptableObject<LocalizationData>.Entity.GetLocalizedText(LocalizedTextKey.RK_RankingRank) + "[" + RankingAssistant.main.rRankers[i].score + "]";
            nameText[i].text = RankingAssistant.main.rRankers[i].name;
        }
    }

    public void DebugRankingListCount()
    {
    }

    /// <summary>
    /// Every fill method calls this first, so text and tint from an earlier fill never carry over
    /// into rows left empty.
    /// </summary>
    private void ResetRank()
    {
        for (int i = 0; i < scoreText.Length; i++)
        {
            scoreText[i].text = string.Empty;
            scoreText[i].color = Color.white;
            nameText[i].text = string.Empty;
            nameText[i].color = Color.white;
        }
    }
}
