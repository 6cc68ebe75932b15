/*
 * Runs the event ranking board. On enable it submits the player's event count, then a coroutine
 * waits for the send to finish, loads the ranking and fills the five name and score rows plus the
 * player's own line and trophy. DisplayRanking alternates between the player's neighbors and the
 * top list, and the two paging methods move a view rank through the fully fetched list. When the
 * event has closed, it grants a one-time diamond reward by trophy tier and records it in
 * PlayerPrefs.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class EventBoard : MonoBehaviour
{
    //定数
    private const string Event_KEY = "EVENT";

    //パブリック変数
    public Text[] scoreText = new Text[5];
    /// <summary>
    /// Row i shows rank and points in scoreText[i] and the name in nameText[i]; the loops run over
    /// scoreText's length, so both arrays must have the same length.
    /// </summary>
    public Text[] nameText = new Text[5];

    public Text m_PlayerRank;
    public Text m_PlayerPoint;
    public Text m_PlayerName;
    public Image m_TorophyImage;

    /// <summary>
    /// Trophy sprites by tier, paired by index with the point thresholds in m_TorophyNumber; index
    /// 0 is the default, and m_TorophyNumber needs at least as many entries.
    /// </summary>
    public Sprite[] m_Torophy;

    public int[] m_TorophyNumber;

    //プライベート変数
    //現在の順位
    private int m_ViewRank = 0;
    //初めて移動で移動を行ったかを確認するフラグ
    private bool m_FirstMove = false;
    //ランキングを切り替えるフラグ
    private bool m_IsRankSwitch = false;

    void OnEnable()
    {
        m_FirstMove = false;
        // Cleared before sending so the coroutine waits for this send to set it again rather than
        // passing on a flag left from an earlier send.
        RankingAssistant.main.m_IsRankingSend = false;
        RankingAssistant.main.SendRankingScore(Event_KEY, Event_KEY, UserAssistant.main.GetEventCount());
        // Reset so the first DisplayRanking call shows the player's neighbors.
        m_IsRankSwitch = false;
        StartCoroutine(RankingCoroutine(Event_KEY, UserAssistant.main.GetEventCount()));
    }

    /// <summary>
    /// スコア送信を待ってランキングを取得し表示する
    /// </summary>
    private IEnumerator RankingCoroutine(string _rankName, int _rankScore)
    {
        RankingAssistant.main.ResetRank();

        //ランキングを読み込んでいることがわかるようにテキストを再生成する
        LoadingText();
        // Waits at most 5 seconds for the send; on timeout the coroutine ends and the rows keep
        // the loading text.
        float timer = 0;
        float limit = 5;
        while (!RankingAssistant.main.m_IsRankingSend)
        {
            timer += Time.deltaTime;
            if(timer > limit)
            {
                yield break;
            }
            yield return null;
        }
        // The ranking must be fully fetched before neighbors and the current rank are read from
        // it.
        yield return StartCoroutine(RankingAssistant.main.NewGetRanker(_rankName));
        RankingAssistant.main.FetchNeighbors(UserAssistant.main.GetUUID());
        //ランキングを表示
        m_ViewRank = RankingAssistant.main.currentRank;
        // m_ViewRank now holds the player's rank, so paging starts there; with m_IsRankSwitch
        // false, this first display shows neighbors.
        DisplayRanking();
        //イベントが終了しインセンティブが解放される状態ならば
        if (RankingAssistant.main.m_IsEventAggregate == 2)
        {
            Debug.Log(RankingAssistant.main.m_IsEventAggregate);
            //貰えないなら帰る
            if(CheckEventIncentive())
            {
                // The PlayerPrefs flag already exists, so the reward is not granted a second time.
                yield break;
            }
            Debug.Log("すでにインセンティブを受け取っています");
            // Reached only when the aggregate state is 2 and no flag has been stored yet.
            GetIncentive();
        }
    }

    /// <summary>
    /// トロフィーを入手する処理
    /// </summary>
    private void GetIncentive()
    {
        // Finds the highest trophy tier the event count reaches, grants that tier's diamonds
        // through the message box, then stores the flag that CheckEventIncentive looks for.
        int eventCount = UserAssistant.main.GetEventCount();
        int lGetOrder = 0;
        // Keeps the last index from 1 up whose threshold is at most the event count; index 0 is
        // never tested and is the fallback. Example: thresholds 0, 10, 30, 60 and count 30 give
        // tier 2.
        for (int i = 1; i < m_Torophy.Length; i++)
        {
            if (m_TorophyNumber[i] <= eventCount)
            {
                lGetOrder = i;
            }
        }
        
        // Tiers 0 to 3 grant 1, 20, 50 and 100 diamonds with the same localized texts; any higher
        // tier grants nothing but still sets the flag.
        switch (lGetOrder)
        {
            case 0:
                MessageAssistant.main.SetMessageBox(AutoLocalization.SingletonScriptableObject<AutoLocalization.LocalizationData>.Entity.GetLocalizedText(AutoLocalization.LocalizedTextKey.MP_MessageEventBHead) + " " + AutoLocalization.SingletonScriptableObject<AutoLocalization.LocalizationData>.Entity.GetLocalizedText(AutoLocalization.LocalizedTextKey.MP_MessageCrown), 1, ItemType.diamond);
                MessageAssistant.main.EnterMessage(MessageAssistant.main.m_ItemSprites[0], 1, AutoLocalization.SingletonScriptableObject<AutoLocalization.LocalizationData>.Entity.GetLocalizedText(AutoLocalization.LocalizedTextKey.MP_MessageBoxGetCrown) + "\n" + AutoLocalization.SingletonScriptableObject<AutoLocalization.LocalizationData>.Entity.GetLocalizedText(AutoLocalization.LocalizedTextKey.MP_MessageBoxCheckBox));
                break;
            case 1:
                MessageAssistant.main.SetMessageBox(AutoLocalization.SingletonScriptableObject<AutoLocalization.LocalizationData>.Entity.GetLocalizedText(AutoLocalization.LocalizedTextKey.MP_MessageEventBHead) + " " + AutoLocalization.SingletonScriptableObject<AutoLocalization.LocalizationData>.Entity.GetLocalizedText(AutoLocalization.LocalizedTextKey.MP_MessageCrown), 20, ItemType.diamond);
                MessageAssistant.main.EnterMessage(MessageAssistant.main.m_ItemSprites[0], 20, AutoLocalization.SingletonScriptableObject<AutoLocalization.LocalizationData>.Entity.GetLocalizedText(AutoLocalization.LocalizedTextKey.MP_MessageBoxGetCrown) + "\n" + AutoLocalization.SingletonScriptableObject<AutoLocalization.LocalizationData>.Entity.GetLocalizedText(AutoLocalization.LocalizedTextKey.MP_MessageBoxCheckBox));
                break;
            case 2:
                MessageAssistant.main.SetMessageBox(AutoLocalization.SingletonScriptableObject<AutoLocalization.LocalizationData>.Entity.GetLocalizedText(AutoLocalization.LocalizedTextKey.MP_MessageEventBHead) + " " + AutoLocalization.SingletonScriptableObject<AutoLocalization.LocalizationData>.Entity.GetLocalizedText(AutoLocalization.LocalizedTextKey.MP_MessageCrown), 50, ItemType.diamond);
                MessageAssistant.main.EnterMessage(MessageAssistant.main.m_ItemSprites[0], 50, AutoLocalization.SingletonScriptableObject<AutoLocalization.LocalizationData>.Entity.GetLocalizedText(AutoLocalization.LocalizedTextKey.MP_MessageBoxGetCrown) + "\n" + AutoLocalization.SingletonScriptableObject<AutoLocalization.LocalizationData>.Entity.GetLocalizedText(AutoLocalization.LocalizedTextKey.MP_MessageBoxCheckBox));
                break;
            case 3:
                MessageAssistant.main.SetMessageBox(AutoLocalization.SingletonScriptableObject<AutoLocalization.LocalizationData>.Entity.GetLocalizedText(AutoLocalization.LocalizedTextKey.MP_MessageEventBHead) + " " + AutoLocalization.SingletonScriptableObject<AutoLocalization.LocalizationData>.Entity.GetLocalizedText(AutoLocalization.LocalizedTextKey.MP_MessageCrown), 100, ItemType.diamond);
                MessageAssistant.main.EnterMessage(MessageAssistant.main.m_ItemSprites[0], 100, AutoLocalization.SingletonScriptableObject<AutoLocalization.LocalizationData>.Entity.GetLocalizedText(AutoLocalization.LocalizedTextKey.MP_MessageBoxGetCrown) + "\n" + AutoLocalization.SingletonScriptableObject<AutoLocalization.LocalizationData>.Entity.GetLocalizedText(AutoLocalization.LocalizedTextKey.MP_MessageBoxCheckBox));
                break;
            default:
                break;
        }
        // Only the key's existence is checked later, so the stored value does not matter; the key
        // is built from RankingAssistant's EVENT_NAME_KEY.
        PlayerPrefs.SetInt(RankingAssistant.main.EVENT_NAME_KEY + "Get", 1);
    }
    /// <summary>
    /// 所得済みのフラグを取得
    /// </summary>
    /// <returns>取得済みならtrue</returns>
    private bool CheckEventIncentive()
    {
        if (PlayerPrefs.HasKey(RankingAssistant.main.EVENT_NAME_KEY + "Get"))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// ニックネーム、点数、トロフィー、ランキングを表示
    /// </summary>
    public void DisplayRanking()
    {
        // Each call flips between neighbor rows and top rows through RankChange, while the player
        // line is refreshed every time.
        RankChange();
        SetPlayerProfile();
    }

    /// <summary>
    /// プレイヤーの名前、点数、順位、トロフィーを表示する
    /// </summary>
    private void SetPlayerProfile()
    {
        // Without a player name, the player's line is left as it was.
        if(UserAssistant.main.GetPlayerName() == string.Empty)
        {
            return;
        }
        m_PlayerName.text = UserAssistant.main.GetPlayerName();
        // currentRank is 1-based, hence the minus one; the shown points are the score minus 10,
        // clamped at 0.
        int lEventPoint = RankingAssistant.main.allRankers[RankingAssistant.main.currentRank - 1].score - 10;
        if(lEventPoint < 0)
        {
            lEventPoint = 0;
        }
        m_PlayerPoint.text = lEventPoint + "p";
        m_PlayerRank.text = RankingAssistant.main.allRankers[RankingAssistant.main.currentRank - 1].rank + "位";
        m_TorophyImage.sprite = m_Torophy[0];
        // The last index from 1 whose threshold is below the points wins, so thresholds should
        // ascend. Example: thresholds 0, 10, 30, 60 with 35 points show trophy 2, while exactly 30
        // points show trophy 1 because this test is strict.
        for (int i = 1; i < m_Torophy.Length; i++)
        {
            if (m_TorophyNumber[i] < lEventPoint)
            {
                m_TorophyImage.sprite = m_Torophy[i];
            }
        }
    }

    /// <summary>
    /// 近所のランカーとTopランカーの表示を切り替える
    /// </summary>
    private void RankChange()
    {
        // Toggles on each call: neighbors first, then top rankers, then neighbors again.
        if (!m_IsRankSwitch)
        {
            SetNeiRanker();
            m_IsRankSwitch = true;
            return;
        }
        if(m_IsRankSwitch)
        {
            SetTopRanker();
            m_IsRankSwitch = false;
            return;
        }
    }

    /// <summary>
    /// ランキングを読み込んでいることがわかるようにテキストを再生成する
    /// </summary>
    private void LoadingText()
    {
        for (int _rankNumber = 0; _rankNumber < scoreText.Length; _rankNumber++)
        {
            scoreText[_rankNumber].text = string.Empty;
            nameText[_rankNumber].text = "読み込み中";
        }
    }

    /// <summary>
    /// Topランカーをセットする
    /// </summary>
    public void SetTopRanker()
    {
        int rankingOrder = 0;
        // An empty top list shows None in every row.
        int beforeRank = RankingAssistant.main.topRankers.Count > 0 ? RankingAssistant.main.topRankers[0].score : 0;
        ResetRank();
        for (int _rankNumber = 0; _rankNumber < scoreText.Length; _rankNumber++)
        {
            if(RankingAssistant.main.topRankers.Count <= _rankNumber)
            {
                scoreText[_rankNumber].text = "None";
                nameText[_rankNumber].text = "None";
            }
            else
            {
                //同じランクでなければ
                if (beforeRank != RankingAssistant.main.topRankers[_rankNumber].score)
                {
                    // Ties share a rank: the order rises only when the score differs from the
                    // previous row. The first row matches its own seed score, so scores 50, 50, 40
                    // show 1位, 1位, 2位.
                    rankingOrder++;
                }
                beforeRank = RankingAssistant.main.topRankers[_rankNumber].score;
                // The points shown are the score minus 10.
                scoreText[_rankNumber].text = (1 + rankingOrder) + "位[" + (RankingAssistant.main.topRankers[_rankNumber].score - 10) + "]";
                nameText[_rankNumber].text = RankingAssistant.main.topRankers[_rankNumber].rankName;
            }
        }
    }

    /// <summary>
    /// 近所のランカーをセットする
    /// </summary>
    public void SetNeiRanker()
    {
        //ユーザーのランキングの位置を取得
        int lColorOrder = 2; 
        if(RankingAssistant.main.currentRank == 1)
        {
            lColorOrder = 0;
        }
        if(RankingAssistant.main.currentRank == 2)
        {
            lColorOrder = 1;
        }
        ResetRank();
        for (int _rankNumber = 0; _rankNumber < scoreText.Length; _rankNumber++)
        {
            // Rows come from RankingAssistant's rRankers; rows past its end show None.
            if (RankingAssistant.main.rRankers.Count <= _rankNumber)
            {
                scoreText[_rankNumber].text = "None";
                nameText[_rankNumber].text = "None";
            }
            else
            {
                int lEventPoint = RankingAssistant.main.rRankers[_rankNumber].score - 10;
                if(lEventPoint < 0)
                {
                    lEventPoint = 0;
                }
                scoreText[_rankNumber].text = RankingAssistant.main.rRankers[_rankNumber].rank + "位[" + (lEventPoint) + "]";
                nameText[_rankNumber].text = RankingAssistant.main.rRankers[_rankNumber].name;
                // The player's own row is tinted pale yellow-green; other rows are set back to
                // white, so no tint from an earlier page remains.
                if (RankingAssistant.main.rRankers[_rankNumber].myRank)
                {
                    scoreText[_rankNumber].color = new Color(0.9019608f, 1, 0.5490196f);
                    nameText[_rankNumber].color = new Color(0.9019608f, 1, 0.5490196f);
                }
                else
                {
                    scoreText[_rankNumber].color = new Color(1, 1, 1);
                    nameText[_rankNumber].color = new Color(1, 1, 1);
                }
            }
        }
    }

    /// <summary>
    /// 上位を表示
    /// </summary>
    public void PreviosViewRanking()
    {
        //ランキングを全て持っており
        if(!RankingAssistant.main.m_allfetch)
        {
            // Paging works only once the full list has been fetched.
            return;
        }

        //リストの末尾ならば早期リターン
        if(m_ViewRank >= RankingAssistant.main.allRankers.Count - 1)
        {
            return;
        }

        //初めての移動なら処理
        if (!m_FirstMove)
        {
            // The first move jumps 8 and later moves jump 7, whichever direction came first, since
            // both paging methods share m_FirstMove. Example: from rank 3 in a list of 40, moves
            // give 11, 18, 25, 32, then the clamp gives 39.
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

        // Fetches the neighbors around the new view rank and redraws only those rows; RankChange's
        // toggle is not touched.
        RankingAssistant.main.FetchSelectRankNeighbors(m_ViewRank);
        SetNeiRanker();
    }

    /// <summary>
    /// 次のランキングを表示
    /// </summary>
    public void NextViewRanking()
    {
        if(!RankingAssistant.main.m_allfetch)
        {
            return;
        }
        //リストの先頭ならば早期リターン
        if (m_ViewRank <= 1)
        {
            return;
        }

        //初めての移動なら処理
        if (!m_FirstMove)
        {
            // Mirrors PreviosViewRanking toward rank 1: the first move goes back 8, later moves go
            // back 7, clamped at 1. Example: from 20, moves give 12, 5, then 1.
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

        RankingAssistant.main.FetchSelectRankNeighbors(m_ViewRank);
        SetNeiRanker();
    }

    /// <summary>
    /// テキストをリセットする
    /// </summary>
    private void ResetRank()
    {
        for (int _rankNumber = 0; _rankNumber < scoreText.Length; _rankNumber++)
        {
            scoreText[_rankNumber].text = string.Empty;
            nameText[_rankNumber].text = string.Empty;
        }
    }
}
