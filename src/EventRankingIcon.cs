/*
 * Loads event data when the player has a name, submits the player's event count as the event
 * score, then fetches the ranking and writes the player's rank into a text field. LoadCoroutine
 * and then RankingCoroutine each poll a flag on the ranking singleton once per frame, and each
 * ends silently after about five seconds without it, so the text can stay empty.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class EventRankingIcon : MonoBehaviour
{
    [SerializeField]
    private Text m_EventRanking;

    private const string Event_KEY = "EVENT";

    private void Start()
    {
        StartCoroutine(LoadCoroutine());
    }

    private IEnumerator LoadCoroutine()
    {
        //名前がなければやらない
        if (UserAssistant.main.GetPlayerName() == string.Empty)
        {
            yield break;
        }

        RankingAssistant.main.EventLoad();

        // Frame time adds up each frame; if the event data flag is still false after 5 seconds, no
        // score is sent.
        var timer = 0.0f;
        var limit = 5.0f;
        while (!RankingAssistant.main.m_IsEventGetFlag)
        {
            timer += Time.deltaTime;
            if (timer > limit)
            {
                yield break;
            }

            yield return null;
        }

        // Cleared before sending so the wait in RankingCoroutine ends only once this send sets the
        // flag again.
        RankingAssistant.main.m_IsRankingSend = false;
        RankingAssistant.main.SendRankingScore(Event_KEY, Event_KEY, UserAssistant.main.GetEventCount());
        StartCoroutine(RankingCoroutine(Event_KEY, UserAssistant.main.GetEventCount()));
    }

    private void LoadingText()
    {
        m_EventRanking.text = string.Empty;
    }

    private void SetRanking()
    {
        // No rank is shown unless the stored check value for the event name key is nonzero.
        if (PlayerPrefs.GetInt(RankingAssistant.main.EVENT_NAME_KEY + "Check", 0) == 0)
        {
            return;
        }

        // The rank is read from allRankers at currentRank - 1, so currentRank 3 reads element 2; a
        // currentRank of 0 or below would give a negative index, so it returns instead.
        if (RankingAssistant.main.currentRank - 1 < 0)
        {
            return;
        }

        m_EventRanking.text = RankingAssistant.main.allRankers[RankingAssistant.main.currentRank - 1].rank + "位";
    }

    private IEnumerator RankingCoroutine(string _rankName, int _rankScore)
    {
        RankingAssistant.main.ResetRank();
        LoadingText();
        var timer = 0.0f;
        var limit = 5.0f;
        while (!RankingAssistant.main.m_IsRankingSend)
        {
            timer += Time.deltaTime;
            if (timer > limit)
            {
                yield break;
            }

            yield return null;
        }

        yield return StartCoroutine(RankingAssistant.main.NewGetRanker(_rankName));
        RankingAssistant.main.FetchNeighbors(UserAssistant.main.GetUUID());
        SetRanking();
    }
}
