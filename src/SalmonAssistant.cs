/*
 * Runs the companion lottery and the moves to and from its page. Lottery checks that index 0 is
 * unlocked and the player holds at least SALMON_PRICE seed, charges it, then rolls within the
 * cumulative bounds in SalmonPercent limited to unlocked indices. SalmonSito shows a random sprite
 * for the drawn index, adds one to the "salmon<index>" profile count, saves the profile and opens
 * the reward view; BoosterBomb spends these counts. The enter and back routines show a loading
 * page and wait until CPanel.uiAnimation falls to 0 before switching pages.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SalmonAssistant : MonoBehaviour
{
    public static SalmonAssistant main;

    public Sprite m_BackGround;

    /// <summary>
    /// Cost in seed of one draw; Lottery refuses below it and charges it through
    /// BerryStoreAssistant.PurchaseSeed.
    /// </summary>
    private const int SALMON_PRICE = 1000;

    [SerializeField]
    private List<SitoList> m_SitoList = new List<SitoList>();

    /// <summary>
    /// Ascending cumulative exclusive upper bounds: with {40, 70, 90} index 0 takes rolls 0–39,
    /// index 1 takes 40–69 and index 2 takes 70–89.
    /// </summary>
    public int[] SalmonPercent = new int[5];

    /// <summary>
    /// Minimum clear_level for each index; read at the same index as SalmonPercent, so it must be
    /// at least as long.
    /// </summary>
    public int[] SalmonConditions = new int[5];

    public Sito m_SelectSito;

    RewardObject m_RewardObject;

    SalmonAnimControl m_SalmonAnim;

    [Serializable]
    public class SitoList
    {
        public List<Sprite> Sito = new List<Sprite>();

        public SitoList(List<Sprite> sito)
        {
            Sito = sito;
        }
    }

    void Awake()
    {
        main = this;
        // RewardObject is looked up once here, while SalmonAnimControl is looked up lazily on
        // first use.
        m_RewardObject = FindObjectOfType<RewardObject>().GetComponent<RewardObject>();
    }

    public void Lottery()
    {
        int i = 0, k = 0, poolSize = 0;
        // The draw is refused silently unless index 0 is unlocked; EnterSalmonRoutine shows
        // LevelCheck for the same condition.
        if (!JudgePlayerLevel(0)) return;
        if (ProfileAssistant.main.local_profile["seed"] < SALMON_PRICE){
            UIAssistant.main.ShowPage("NotPoko");
            return;
        }
        // Seed is charged before any animation or roll starts.
        BerryStoreAssistant.main.PurchaseSeed(SALMON_PRICE);
        if (m_SalmonAnim == null){
            m_SalmonAnim = FindObjectOfType<SalmonAnimControl>().GetComponent<SalmonAnimControl>();
        }
        m_SalmonAnim.SalmonOpen();
        AudioAssistant.Shot("SalmonFanfare");
        // Finds the pool size, which is the bound of the last unlocked index. With {40, 70, 90}
        // and only 0–1 unlocked, poolSize goes 40, then 70 + 40 − 40 = 70.
        foreach (int salmonPerc in SalmonPercent)
        {
            // Counting stops at the first locked index, so an index joins the pool only when it
            // and every index before it are unlocked.
            if (!JudgePlayerLevel(i)){
                break;
            }
            poolSize = salmonPerc + poolSize - k;
            k = salmonPerc;
            i++;
        }
        // The upper bound is exclusive, so roll lies in 0..poolSize−1 and never reaches a locked
        // index's range.
        int roll = UnityEngine.Random.Range(0, poolSize);
        StartCoroutine(SalmonSito(SalmonSitoNumber(roll)));
    }

    /// <summary>
    /// Equality counts as unlocked: true once clear_level has reached SalmonConditions[_number].
    /// </summary>
    bool JudgePlayerLevel(int _number)
    {
        if (SalmonConditions[_number] <= ProfileAssistant.main.local_profile.clear_level){
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns the first index whose range from the previous bound up to SalmonPercent[i] holds the
    /// roll: a roll of 55 with {40, 70, 90} fails at 0, moves the lower bound to 40 and returns 1.
    /// A roll beyond every bound returns 0.
    /// </summary>
    int SalmonSitoNumber(int _roll)
    {
        int result = 0;
        int lowerBound = 0;
        for (int i = 0; i < SalmonPercent.Length; i++)
        {
            if (_roll >= lowerBound && _roll < SalmonPercent[i]){
                result = i;
                Debug.Log((Sito)Enum.ToObject(typeof(Sito), result));
                break;
            }
            lowerBound = SalmonPercent[i];
        }
        return result;
    }

    public void SetSalmon(int _sitoNumber)
    {
        // Enum.ToObject does not check that the number names a defined Sito member.
        m_SelectSito = (Sito)Enum.ToObject(typeof(Sito), _sitoNumber);
    }

    public string SitoEffect(Sito _sito)
    {
        string result = string.Empty;
        // Members without a case get an empty string; SitoName uses the same mapping with the
        // short-name keys.
        switch (_sito)
        {
            case Sito.Axolotl:
                result = AutoLocalization.SingletonScriptableObject<AutoLocalization.LocalizationData>.Entity.GetLocalizedText(AutoLocalization.LocalizedTextKey.SL_SalmonUpaDetail);
                break;
            case Sito.Hammster:
                result = AutoLocalization.SingletonScriptableObject<AutoLocalization.LocalizationData>.Entity.GetLocalizedText(AutoLocalization.LocalizedTextKey.SL_SalmonHamsterDetail);
                break;
            case Sito.Otter:
                result = AutoLocalization.SingletonScriptableObject<AutoLocalization.LocalizationData>.Entity.GetLocalizedText(AutoLocalization.LocalizedTextKey.SL_SalmonKawausoDetail);
                break;
            case Sito.Rabbit:
                result = AutoLocalization.SingletonScriptableObject<AutoLocalization.LocalizationData>.Entity.GetLocalizedText(AutoLocalization.LocalizedTextKey.SL_SalmonUsagiDetail);
                break;
            case Sito.Sloth:
                result = AutoLocalization.SingletonScriptableObject<AutoLocalization.LocalizationData>.Entity.GetLocalizedText(AutoLocalization.LocalizedTextKey.SL_SalmonNamakeDetail);
                break;
            case Sito.Turtle:
                result = AutoLocalization.SingletonScriptableObject<AutoLocalization.LocalizationData>.Entity.GetLocalizedText(AutoLocalization.LocalizedTextKey.SL_SalmonKameDetail);
                break;
        }
        return result;
    }

    public string SitoName(Sito _sito)
    {
        string result = string.Empty;
        switch (_sito)
        {
            case Sito.Axolotl:
                result = AutoLocalization.SingletonScriptableObject<AutoLocalization.LocalizationData>.Entity.GetLocalizedText(AutoLocalization.LocalizedTextKey.SL_SalmonUpa);
                break;
            case Sito.Hammster:
                result = AutoLocalization.SingletonScriptableObject<AutoLocalization.LocalizationData>.Entity.GetLocalizedText(AutoLocalization.LocalizedTextKey.SL_SalmonHamster);
                break;
            case Sito.Otter:
                result = AutoLocalization.SingletonScriptableObject<AutoLocalization.LocalizationData>.Entity.GetLocalizedText(AutoLocalization.LocalizedTextKey.SL_SalmonKawauso);
                break;
            case Sito.Rabbit:
                result = AutoLocalization.SingletonScriptableObject<AutoLocalization.LocalizationData>.Entity.GetLocalizedText(AutoLocalization.LocalizedTextKey.SL_SalmonUsagi);
                break;
            case Sito.Sloth:
                result = AutoLocalization.SingletonScriptableObject<AutoLocalization.LocalizationData>.Entity.GetLocalizedText(AutoLocalization.LocalizedTextKey.SL_SalmonNamake);
                break;
            case Sito.Turtle:
                result = AutoLocalization.SingletonScriptableObject<AutoLocalization.LocalizationData>.Entity.GetLocalizedText(AutoLocalization.LocalizedTextKey.SL_SalmonKame);
                break;
        }
        return result;
    }

    private IEnumerator SalmonSito(int _num)
    {
        int random = UnityEngine.Random.Range(0, m_SitoList[_num].Sito.Count);
        Debug.Log(m_SitoList[_num].Sito[random]);
        if (m_SalmonAnim == null){
            m_SalmonAnim = FindObjectOfType<SalmonAnimControl>().GetComponent<SalmonAnimControl>();
        }
        m_SalmonAnim.SetSalmonSito(m_SitoList[_num].Sito[random]);
        // The voice follows the drawn index; an index without a case plays none.
        switch (_num)
        {
            case 0:
                AudioAssistant.Shot("KawausoVoice");
                break;
            case 1:
                AudioAssistant.Shot("KameVoice");
                break;
            case 2:
                AudioAssistant.Shot("UsagiVoice");
                break;
            case 3:
                AudioAssistant.Shot("AxolotlVoice");
                break;
            case 4:
                AudioAssistant.Shot("HamsterVoice");
                break;
            case 5:
                AudioAssistant.Shot("NamakemonoVoice");
                break;
        }
        // The count is added and the profile written only after this delay, and the reward view
        // reuses the sprite picked above so it matches the animation.
        yield return new WaitForSeconds(1.25f);
        ProfileAssistant.main.local_profile["salmon" + _num]++;
        UserProfileUtils.WriteProfileOnDevice(ProfileAssistant.main.local_profile);
        // The index is cast to Sito for localisation, so index order in SalmonPercent and
        // m_SitoList must match the Sito enum's numbering.
        Sito sito = (Sito)Enum.ToObject(typeof(Sito), _num);
        m_RewardObject.ChangeItem(m_SitoList[_num].Sito[random], SitoName(sito), SitoEffect(sito), false);
        m_RewardObject.AnimSwitch(true);
    }

    public void EnterSalmon()
    {
        // The background is set even when the level check then sends the player to LevelCheck
        // instead.
        FieldBackground.background = m_BackGround;
        StartCoroutine(EnterSalmonRoutine());
    }

    public void BackLevelMenu()
    {
        StartCoroutine(EnterLevelListRoutine());
    }

    public IEnumerator EnterSalmonRoutine()
    {
        if (!JudgePlayerLevel(0)){
            UIAssistant.main.ShowPage("LevelCheck");
            yield break;
        }
        UIAssistant.main.ShowPage("Loading");
        // Waits while any UI animation, such as a booster's skill effect, holds CPanel.uiAnimation
        // above 0.
        while (CPanel.uiAnimation > 0)
        {
            yield return 0;
        }
        UIAssistant.main.ShowPage("Salmon");
        GameCamera.main.transform.position = new Vector3(0f, 20f, -10f);
    }

    public IEnumerator EnterLevelListRoutine()
    {
        UIAssistant.main.ShowPage("Loading");
        while (CPanel.uiAnimation > 0)
        {
            yield return 0;
        }
        UIAssistant.main.ShowPage("LevelList");
    }
}
