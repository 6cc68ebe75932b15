/*
 * Offers a bonus stage once per time-of-day band. A second after Start it compares the band stored
 * in PlayerPrefs with the current one and, if the current band is later, picks a random unlocked
 * stage. SetBonusKey records the band once the bonus is taken, and ResetBonusKey clears it.
 * GetBonusStageNumber then returns a stage index, -1 when nothing is unlocked, or -5 when no bonus
 * is due.
 */
using UnityEngine;

public class RewardBonusStageAssistant : MonoBehaviour
{
    public static RewardBonusStageAssistant main = null;

    //時間帯の登録
    private enum NowState
    {
        /// <summary>
        /// Values rise with the hour: nothing is 0 before 7:00, morning is 1, evening is 2 from
        /// 18:00, and night is 3 from 22:00. CheckBonusEvent relies on this order.
        /// </summary>
        nothing,
        morning,
        evening,
        night
    }

    [SerializeField]
    private Sprite[] m_BonusSitoSprites;
    private int m_bonusStageNumber;

    //ボーナス挑戦した時間帯を保存するキーの名前
    private const string REWARD_BONUS_STAGEKEY = "REWARD_BONUS_STAGEKEY";

    //時間区分け
    private const int MORNING_TIME = 7;
    private const int EVENING_TIME = 18;
    private const int NIGHT_TIME = 22;

    private void Awake()
    {
        main = this;
    }

    private void Start()
    {
        Invoke("CheckBonus", 1);
    }

    //初期化
    public void CheckBonus()
    {
        NowState _state = CheckNowTime();

        if (CheckBonusEvent(_state))
        {
            BonusEvent();
        }
        else
        {
            m_bonusStageNumber = -5;
        }
    }

    //ボーナス用のスプライトをランダム抽選
    public Sprite RandomSitoSelect()
    {
        int rnd = Random.Range(0, m_BonusSitoSprites.Length);
        return m_BonusSitoSprites[rnd];
    }

    //解放済みのステージからランダム抽選
    private void BonusEvent()
    {
        if (ProfileAssistant.main.local_profile.unlock_stage == 0)
        {
            m_bonusStageNumber = -1;
            return;
        }
        int newestStage = ProfileAssistant.main.local_profile.unlock_stage - 1;
        // newestStage is the newest unlocked stage, and the integer Random.Range excludes its maximum:
        // unlock_stage 5 gives 0 to 4, and unlock_stage 1 gives 0.
        m_bonusStageNumber = Random.Range(0, newestStage + 1);
    }

    //戻り値は朝、夕方、夜、の順に大きくなる
    private NowState CheckNowTime()
    {
        System.DateTime _dt = System.DateTime.Now;

        if (_dt.Hour >= NIGHT_TIME)
        {
            return NowState.night;
        }else if (_dt.Hour >= EVENING_TIME)
        {
            return NowState.evening;
        }else if (_dt.Hour >= MORNING_TIME)
        {
            return NowState.morning;
        }
 
        return NowState.nothing;
    }

    //チェックキーより値が小さい場合は時間帯が変わったことになる
    private bool CheckBonusEvent(NowState _state)
    {
        // A bonus is due only when the current band is later than the stored one: a stored morning
        // (1) checked at 19:00 (evening, 2) gives true. Before 7:00 the band is 0, which no stored
        // value exceeds, so no bonus is offered.
        if (PlayerPrefs.GetInt(REWARD_BONUS_STAGEKEY, 0) < (int)_state)
        {
            return true;
        }
        return false;
    }

    private void Update()
    {

    }

    //ボーナスを引いたフラグの初期化
    public void ResetBonusKey()
    {
        PlayerPrefs.SetInt(REWARD_BONUS_STAGEKEY, 0);
    }

    //今の時間帯を保存
    public void SetBonusKey()
    {
        NowState _state = CheckNowTime();

        PlayerPrefs.SetInt(REWARD_BONUS_STAGEKEY, (int)_state);
    }

    public int GetBonusStageNumber()
    {
       return m_bonusStageNumber;
    }



}
