/*
 * Runs the daily login bonus and keeps its state in PlayerPrefs: the streak count under the login
 * key, the last login time under the time key, and the movie-bonus flags. Initialize gathers the
 * LoginBonusItem children, stamps the streak, decides from the saved date whether to grant today's
 * reward, then re-enables movie bonuses by time of day. Update counts down to the next grant and,
 * on click, calls the login-reward and fortune prompts.
 */
using UnityEngine;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Analytics;
using System;
using AutoLocalization;

public class LoginPanel : MonoBehaviour
{
    [SerializeField] private Text m_NextTimer;
    List<LoginBonusItem> m_Items = new List<LoginBonusItem>();
    DateTime m_NextGetBonus;

	//起動
    public void Initialize(string _timekey, string _loginkey)
    {
        //リストリセット
        m_Items.Clear();

        // Must run first, because GetLoginStutas and GetReward index m_Items.
        GetChildItem();

        // Wraps a streak that reached the item count back to 0 before LoginCheck, so the count
        // GetReward reads indexes an existing item.
        GetLoginStutas(_loginkey);

        LoginCheck(_timekey, _loginkey);

        // Follows LoginCheck because a new-day grant zeroes MOVIE_RECOVERY, which lets this
        // re-enable the current time window.
        BonusTimeRecovery();

    }

    private void Update()
    {
        DateTime d = DateTime.Now;
        // TimeSpan.Hours ignores days, which fits here because the next grant is under a day away.
        // At 21:30:05 the display reads 02:29:55. When LoginCheck skips setting m_NextGetBonus, it
        // keeps its default and the "get" text shows.
        TimeSpan t = m_NextGetBonus - d;

        if (m_NextGetBonus >= d)
        {
            m_NextTimer.text = LocalizationData.Entity.GetLocalizedText(LocalizedTextKey.MP_DairyBonusNextGet) 
                + t.Hours.ToString().PadLeft(2,'0') + ":"
                + t.Minutes.ToString().PadLeft(2, '0') + ":"
                + t.Seconds.ToString().PadLeft(2, '0');
        }
        else
        {
            m_NextTimer.text = LocalizationData.Entity.GetLocalizedText(LocalizedTextKey.MP_DairyBonusGet);
        }

        
        if (Input.GetMouseButtonDown(0))
        {
            MessageAssistant.main.LoginRewardGet();
        }

        if (Input.GetMouseButtonDown(0))
        {
            //おみくじ実行
            FortuneAssistant.main.EnterFortunePrompt();
        }
    }

    //ログインデバッグ
    public void DebugTimeReset()
    {
        //セーブ時刻を取得 
        DateTime previousDateTime = DateTimeAssistant.LoadDateTime("LOGIN_TIME");

        //セーブ時刻(年,月,日)にリセットをかける
        DateTime currentDateTime = new DateTime(previousDateTime.Year, previousDateTime.Month, previousDateTime.Day).AddDays(-1);

        //再セーブ
        DateTimeAssistant.SaveDateTime("LOGIN_TIME", currentDateTime);
    }

    //ボーナス回復(7時・18時・22時)
    void BonusTimeRecovery()
    {
        // MOVIE_RECOVERY records the last window used: 0 none, 1 the 7:00 window, 2 the 18:00
        // window, 3 the 22:00 window. Launching at 19:00 with 0 jumps to 2 and resets once,
        // skipping the 7:00 window.
        int recovery = PlayerPrefs.GetInt("MOVIE_RECOVERY", 0);
        int time = DateTime.Now.Hour;

        if (time >= 22 && recovery <= 2)
        {
            PlayerPrefs.SetInt("MOVIE_RECOVERY", 3);
            ResetMovieBonusCount();
        }
        else if (time >= 18 && recovery <= 1)
        {
            PlayerPrefs.SetInt("MOVIE_RECOVERY", 2);
            ResetMovieBonusCount();
        }
        else if (time >= 7 && recovery <= 0)
        {
            PlayerPrefs.SetInt("MOVIE_RECOVERY", 1);
            ResetMovieBonusCount();
        }
    }

    //動画解禁
    void ResetMovieBonusCount()
    {
        PlayerPrefs.SetInt("MOVIE_LIFE", 1);
        PlayerPrefs.SetInt("MOVIE_ROULETTE", 1);
    }

    private void GetReward(string _loginkey)
    {
        int keyCount = PlayerPrefs.GetInt(_loginkey, 0);

        RewardBonusStageAssistant.main.ResetBonusKey();

        SNSAssistant.main.ResetKitouReward();

        PlayerPrefs.SetInt("TIME_REWARD", 1);
        PlayerPrefs.SetInt("MOVIE_RECOVERY", 0);

        // A count of 6 means this is the seventh grant, which pays 1000 cherries instead of 100.
        // Both branches also give one treasure.
        if (keyCount >= 6)
        {
            Debug.Log("BIGBONUS!");
            MessageAssistant.main.SetMessageBox(LocalizationData.Entity.GetLocalizedText(LocalizedTextKey.MP_MessageLoginBHead) + " " + LocalizationData.Entity.GetLocalizedText(LocalizedTextKey.MP_MessageTreasure), 1, ItemType.treasure);
            MessageAssistant.main.SetMessageBox(LocalizationData.Entity.GetLocalizedText(LocalizedTextKey.MP_MessageLoginBHead) + " " + LocalizationData.Entity.GetLocalizedText(LocalizedTextKey.MP_MessagePon), 1000, ItemType.cherry);
            MessageAssistant.main.m_IsFirstLoad = true;
        }
        else
        {
            MessageAssistant.main.SetMessageBox(LocalizationData.Entity.GetLocalizedText(LocalizedTextKey.MP_MessageLoginBHead) + " " + LocalizationData.Entity.GetLocalizedText(LocalizedTextKey.MP_MessageTreasure), 1, ItemType.treasure);
            MessageAssistant.main.SetMessageBox(LocalizationData.Entity.GetLocalizedText(LocalizedTextKey.MP_MessageLoginBHead) + " " + LocalizationData.Entity.GetLocalizedText(LocalizedTextKey.MP_MessagePon), 100, ItemType.cherry);
            MessageAssistant.main.m_IsFirstLoad = true;
        }

        PlayerPrefs.SetInt(_loginkey, keyCount + 1);

        UserAnalyze.main.SendStageAnalytics();

        GetLoginStutas(_loginkey);
        // keyCount is the count before the increment, so this plays the effect on the item just
        // stamped.
        m_Items[keyCount].PlayEffect();
        StartCoroutine(GetCoroutine());
    }

    private IEnumerator GetCoroutine()
    {
        // Waits until CPanel.uiAnimation reaches zero, then half a second more, so the message
        // opens after UI animations.
        while (CPanel.uiAnimation > 0)
        {
            yield return 0;
        }
        yield return new WaitForSeconds(0.5f);

        //とりあえずメッセージ
        MessageAssistant.main.EnterMessage(
            MessageAssistant.main.m_ItemSprites[0],
            0,
            LocalizationData.Entity.GetLocalizedText(LocalizedTextKey.MP_MessageBoxGetReward)
            + "\n"
            + LocalizationData.Entity.GetLocalizedText(LocalizedTextKey.MP_MessageBoxCheckBox)
            );
    }

	//ログイン日付チェック
    private void LoginCheck(string _timekey, string _loginkey)
    {
		//セーブなしのときは
        if (!DateTimeAssistant.HasKeyDateTime(_timekey))
        {
            // The first login ever grants a reward immediately and leaves m_NextGetBonus unset.
            GetReward(_loginkey);
            DateTimeAssistant.SaveDateTime(_timekey, DateTime.Now);
            return;
        }

		//セーブ時間
        DateTime previousDateTime = DateTimeAssistant.LoadDateTime(_timekey);

		//前ログイン日を年月日にして0時寄せ
        DateTime currentDateTime = new DateTime(
            previousDateTime.Year,
            previousDateTime.Month,
            previousDateTime.Day,
            0,0,0
            );

		//現在日時
        DateTime current = DateTime.Now;

        // A time is never earlier than its own midnight, so the boundary always becomes the
        // midnight after the previous login.
        if (previousDateTime >= currentDateTime)
        {
            currentDateTime = currentDateTime.AddDays(1);
        }

        m_NextGetBonus = currentDateTime;

        DateTime dayNextCheck = currentDateTime.AddDays(1);

        // A saved time of 23:50 on day D gives a boundary at midnight starting D+1. Launching
        // again on day D returns here without saving. Any time on D+1 continues the streak, and
        // D+2 or later resets it before granting.
        if (current < currentDateTime)
        {
            
            return;
        }
        //次日の0時から1日以内
        else if (current < dayNextCheck)
        {
            GetReward(_loginkey);
        }
		//次日の0時から1日以上経過(リセット)
        else
        {
			//リセット
            ResetStutas(_loginkey);
            //報酬
            GetReward(_loginkey);
        }

        DateTimeAssistant.SaveDateTime(_timekey, current);

    }

    private void ResetStutas(string _loginkey)
    {
        PlayerPrefs.SetInt(_loginkey, 0);
    }


    private void GetChildItem()
    {
        foreach (Transform t in transform)
        {

            if (t.GetComponent<LoginBonusItem>() != null)
            {
                m_Items.Add(t.GetComponent<LoginBonusItem>());
            }

        }
    }

    private void GetLoginStutas(string _loginkey)
    {
        int keyCount = PlayerPrefs.GetInt(_loginkey, 0);

        // The loop below still uses the count read before this reset. With 7 items and a count of
        // 3, items 0 to 2 show as checked.
        if (keyCount >= m_Items.Count)
        {
            ResetStutas(_loginkey);
        }
    
        for (int i = 0; i < m_Items.Count; i++)
        {
            if (i >= keyCount)
            {
                m_Items[i].SetActiveCheck(false);
            }
            else
            {
                m_Items[i].SetActiveCheck(true);
            }
        }
    }
}
