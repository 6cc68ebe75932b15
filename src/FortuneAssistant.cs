/*
 * Runs a fortune draw that is allowed once per day. The button's enabled state comes from the last
 * draw time saved under FORTUNE_KEY. EnterFortuneRoutine shows the Fortune page once
 * CPanel.uiAnimation falls to zero, then prepares the Amida components. LoadFortuneCSV picks one
 * row from the table of a FortuneType and takes the field for the chosen Sito. It then records the
 * draw time, disables the button and starts EnterAmidaResult, which fills the result view and
 * plays a voice by rank. The Amida and result components are looked up on first use and cached in
 * fields.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.UI;

public class FortuneAssistant : MonoBehaviour {
    private const string FORTUNE_KEY = "FORTUNE_KEY";

    /// <summary>
    /// Set in Awake, so other code reaches whichever instance woke last.
    /// </summary>
    public static FortuneAssistant main;

    public Button m_FortuneButton;
    public Sprite m_BackGround;

    private RewardObject m_RewardObject;
    private AmidaObject m_AmidaObject;
    private AmidaControl m_AmidaControl;
    AmidaResult m_AmidaResult;

    /// <summary>占いのCSVファイルをまとめて入れる</summary>
    public TextAsset[] m_FortuneCSV = new TextAsset[6];

	void Awake() {
        main = this;

        // Within this class the button state is set only here, in DebugPlayFortune and in
        // LoadFortuneCSV. EnterFortunePrompt checks the date itself, so its routing stays correct
        // even if the button state is stale.
        InitializeFortuneButton();
        m_RewardObject = FindObjectOfType<RewardObject>().GetComponent<RewardObject>();
	}

    private void InitializeFortuneButton() {
        m_FortuneButton.enabled = CheckFortuneDay();
    }

    public void DebugPlayFortune() {
        // Saving yesterday's time makes the day of month differ and puts now after the saved time,
        // so CheckFortuneDay returns true and the button is re-enabled.
        DateTimeAssistant.SaveDateTime(FORTUNE_KEY, System.DateTime.Now.AddDays(-1));
        InitializeFortuneButton();
    }

    public void EnterFortunePrompt() {
        if (CheckFortuneDay()) {
            UIAssistant.main.ShowPage("FortunePrompt");
        } else {
            UIAssistant.main.ShowPage("LevelList");
        }
    }

    /// <summary>
    /// Returns true if no draw has ever been saved, or if now is later than the last draw and on
    /// another day or weekday. Example: last draw Monday the 10th, now Tuesday the 11th gives true;
    /// a second draw on the 10th, or a clock set back to the 9th, gives false.
    /// </summary>
    private bool CheckFortuneDay() {
        if (!DateTimeAssistant.HasKeyDateTime(FORTUNE_KEY)) {
            //間隔保存してないから確定で占えます
            return true;
        }
        DateTime lastTime = DateTimeAssistant.LoadDateTime(FORTUNE_KEY);

        //現在時刻が記録された時刻を追い越してかつ（日付制）か（曜日性）で占う日を決定
        if (DateTime.Now > lastTime && (DateTime.Now.Day != lastTime.Day
            || DateTime.Now.DayOfWeek != lastTime.DayOfWeek)) {
            return true;
        }
        return false;
    }

    void Update() {
        TestFortune();
    }

    private void TestFortune() {
        if (Input.GetKeyDown(KeyCode.P)) {
            // Pressing P draws pattern 0 with fixed arguments. Like a real draw, it saves the time
            // and disables the button.
            LoadFortuneCSV(Sito.Sloth, FortuneType.forth, 0);
        }
    }

	/// <summary>
	/// CSVデータから占い結果を算出
	/// </summary>
	public void LoadFortuneCSV(Sito _sitoType, FortuneType _fortunetype, int _pattern) {
        //CSVからパターンをすべて読み込む
        FortuneBaseTable table = new FortuneBaseTable(_fortunetype);
        // Load must run before All is read; _pattern then indexes All and must be below its row
        // count.
        table.Load();

        //運勢すべてから自分の選んだ運勢を切り出す
        FortuneBase temp = table.All[_pattern];
        //選んだキャラに当たる運勢を決める
        string[] luckyFortune = GetFortune(temp, _sitoType).Split(new char[] { ';' });

        //占った時刻を保存
        DateTimeAssistant.SaveDateTime(FORTUNE_KEY, System.DateTime.Now);

        //占ったので占いボタンは使えない
        m_FortuneButton.enabled = false;

        // The chosen entry must hold at least three ';'-separated fields in the order
        // item;day;comment, so for "A;B;C" the day is B, the item A and the comment C. The enum
        // values are passed on as plain ints, with the rank being the FortuneType value.
        StartCoroutine(EnterAmidaResult((int)_fortunetype, (int)_sitoType, luckyFortune[1], luckyFortune[0], luckyFortune[2]));
    }

    //レートによる運勢
    private string GetLuckyRank(FortuneType _type) {
        // Returns the prefix followed by the label for the type; a value outside the six cases
        // returns only the prefix.
        string result = "今日の運勢：";
        switch (_type) {
            case FortuneType.first:
                result += "スーパー大吉";
                break;
            case FortuneType.second:
                result += "大吉";
                break;
            case FortuneType.third:
                result += "中吉";
                break;
            case FortuneType.forth:
                result += "吉";
                break;
            case FortuneType.fifth:
                result += "末吉";
				break;
            case FortuneType.sixth:
                result += "凶";
				break;
		}

        return result;
	}

    private IEnumerator EnterAmidaResult(int _luckRank, int _pickNumber, string _luckeyDay, string _luckeyItem, string _fortuneComment) {
        // The page is shown before the lookup, and the AmidaResult found on the first call is
        // reused on later calls.
        UIAssistant.main.ShowPage("AmidaResult");

        if (m_AmidaResult == null) {
            m_AmidaResult = FindObjectOfType<AmidaResult>().GetComponent<AmidaResult>();
        }
        m_AmidaResult.SetFortuneResult(_luckRank, _pickNumber, _luckeyDay, _luckeyItem, _fortuneComment);

        // Rank 0 and rank 5 have their own voices, ranks 1 to 4 share one, and any other value
        // plays none.
        switch(_luckRank) {
            case 0:
                AudioAssistant.Shot("VoiceSuperLucky");
                break;
            case 1:
                AudioAssistant.Shot("VoiceLittleLucky");
                break;
            case 2:
                AudioAssistant.Shot("VoiceLittleLucky");
                break;
            case 3:
                AudioAssistant.Shot("VoiceLittleLucky");
                break;
            case 4:
                AudioAssistant.Shot("VoiceLittleLucky");
                break;
            case 5:
                AudioAssistant.Shot("VoiceBat");
                break;
        }

        yield return new WaitForSeconds (0.5f);
    }

    private string GetFortune(FortuneBase _base, Sito _sitoType) {
        switch (_sitoType) {
            case Sito.Otter:
                return _base.Hamster;
                
            case Sito.Turtle:
                return _base.Otter;
                
            case Sito.Rabbit:
                return _base.Turtle;
                
            case Sito.Axolotl:
                return _base.Rabbit;
                
            case Sito.Hammster:
                return _base.Axolotl;
                
            case Sito.Sloth:
                return _base.Sloth;
        }

        // Reached for any Sito value that has no case above.
        return null;
    }



    public void EnterFortune() {
        FieldBackground.background = m_BackGround;
        StartCoroutine(EnterFortuneRoutine());
    }

    public IEnumerator EnterFortuneRoutine() {
        UIAssistant.main.ShowPage("Loading");

        // yield return 0 waits one frame per pass, so the Fortune page is shown only once
        // CPanel.uiAnimation is zero or below.
        while (CPanel.uiAnimation > 0) {
            yield return 0;
        }

        UIAssistant.main.ShowPage("Fortune");
        if(m_AmidaObject == null) {
            m_AmidaObject = FindObjectOfType<AmidaObject>().GetComponent<AmidaObject>();
        }
        // The characters are reset before SwitchAmidaController(true) runs, on every visit to the
        // page.
        m_AmidaObject.ResetAllAmidaChara();

        if (m_AmidaControl == null) {
            m_AmidaControl = FindObjectOfType<AmidaControl>().GetComponent<AmidaControl>();
        }
        m_AmidaControl.SwitchAmidaController(true);
        GameCamera.main.transform.position = new Vector3(0, -17.0f, -10);
    }
}
