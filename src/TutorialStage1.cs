/*
 * Runs a scripted tutorial overlay. Start points its Canvas at the TutorialCamera and initializes
 * the TutorialManager, and TutorialEvent then runs StartEvent, which locks every slot collider and
 * the pause and booster buttons and walks through two guided swipes, each on three named slots
 * with highlighted pieces and a finger animation. Each step registers NextAction with
 * SessionAssistant and polls m_IsNext, which NextAction sets and the coroutine clears after the
 * wait. At the end the controls are unlocked and TutorialComplate is registered, which saves the
 * level as done in PlayerPrefs and destroys the overlay.
 */
using GUIAnimatorNS;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class TutorialStage1 : MonoBehaviour, TutorialEvent
{
    #region fields
    [SerializeField]
    private Text m_Text;

    /// <summary>
    /// Appended to TutorialAssistant.main.m_TutorialKey to build the PlayerPrefs key, and returned
    /// by GetLevel.
    /// </summary>
    [SerializeField]
    private int m_Level;

    /// <summary>
    /// Finger guide; its Left and Up triggers are set only after its GameObject is active.
    /// </summary>
    [SerializeField]
    private Animator m_FingerAnim;

    private TutorialManager m_Tm;

    private Animator m_Anim;

    /// <summary>
    /// Handshake between NextAction and StartEvent: set when the player finishes a step, cleared by
    /// the coroutine after a wait so the next wait blocks again.
    /// </summary>
    private bool m_IsNext;

    #endregion
    #region unityFunc
    private void Start()
    {
        m_Tm = FindObjectOfType<TutorialManager>().GetComponent<TutorialManager>();
        //---アニメイター---
        m_Anim = GetComponent<Animator>();

        // Renders the overlay through the camera named TutorialCamera at sort order 10, half a
        // unit in front of it; if that camera is absent, Find returns null and this line throws.
        GetComponent<Canvas>().worldCamera = GameObject.Find("TutorialCamera").GetComponent<Camera>();
        GetComponent<Canvas>().sortingOrder = 10;
        GetComponent<Canvas>().planeDistance = 0.5f;

        m_IsNext = false;
        m_Tm.Initialize();
    }
    private void Update()
    {
    }
    #endregion
    #region classFunc
    /// <summary>
    /// Toggles the collider of the slot at the given scene path. Enabling also moves the first
    /// child whose name contains "Simple" onto the UI sorting layer at order 3, attaches a
    /// TutorialWave item to it, and starts Flashing on every child that has a Chip; disabling
    /// changes only the collider.
    /// </summary>
    private void SetBoxCollider2D(string _current, bool _flag)
    {
        GameObject item = GameObject.Find(_current);

        item.GetComponent<BoxCollider2D>().enabled = _flag;

        if (_flag)
        {
            //---簡易ボムのレイヤー設定---
            foreach (Transform obj in item.transform)
            {
                if (obj.gameObject.name.Contains("Simple"))
                {
                    obj.GetComponent<SpriteRenderer>().sortingLayerName = "UI";
                    obj.GetComponent<SpriteRenderer>().sortingOrder = 3;

                    GameObject tw = ContentAssistant.main.GetItem("TutorialWave");
                    tw.transform.position = obj.transform.position;
                    tw.transform.SetParent(obj.transform);

                    break;
                }
            }

            foreach (Transform obj in item.transform)
            {
                if (obj.GetComponent<Chip>() != null)
                {
                    obj.GetComponent<Chip>().Flashing();

                    continue;
                }
            }
        }
    }
    #endregion
    #region AdvanceEvent
    /// <summary>
    /// Passed to SessionAssistant.TutorialActionSet as the callback that releases the coroutine's
    /// current wait.
    /// </summary>
    public void NextAction()
    {
        m_IsNext = true;
    }
    /// <summary>
    /// Stores 1 under the key plus level, so a level of 1 appends "1" to the key, then destroys the
    /// overlay object.
    /// </summary>
    public void TutorialComplate()
    {
        PlayerPrefs.SetInt(TutorialAssistant.main.m_TutorialKey + m_Level, 1);
        Debug.Log(TutorialAssistant.main.m_TutorialKey + m_Level + " Compleate");
        Destroy(gameObject);
    }
    #endregion
    #region solidFunc
    /// <summary>
    /// Enables or disables the pause button and booster buttons 1 to 6, each found by its full
    /// hierarchy path; only Button.enabled changes, so the buttons stay visible.
    /// </summary>
    void TutorialControlButtons(bool _switch)
    {
        //ポーズボタン
        GameObject.Find("UI/Field/Portrait/StopButton/PauseButton").GetComponent<Button>().enabled = _switch;

        //ブースターボタン１~６の有効・無効
        GameObject.Find("UI/Field/Portrait/BottomBar/BoosterPanel/BoosterGrid/MUBooster1").GetComponent<Button>().enabled = _switch;
        GameObject.Find("UI/Field/Portrait/BottomBar/BoosterPanel/BoosterGrid/MUBooster2").GetComponent<Button>().enabled = _switch;
        GameObject.Find("UI/Field/Portrait/BottomBar/BoosterPanel/BoosterGrid/MUBooster3").GetComponent<Button>().enabled = _switch;
        GameObject.Find("UI/Field/Portrait/BottomBar/BoosterPanel/BoosterGrid/MUBooster4").GetComponent<Button>().enabled = _switch;
        GameObject.Find("UI/Field/Portrait/BottomBar/BoosterPanel/BoosterGrid/MUBooster5").GetComponent<Button>().enabled = _switch;
        GameObject.Find("UI/Field/Portrait/BottomBar/BoosterPanel/BoosterGrid/MUBooster6").GetComponent<Button>().enabled = _switch;
    }
    #endregion
    #region coroutine
    private IEnumerator StartEvent()
    {
        //---アクションボックスを無効---
        foreach (Transform obj in GameObject.Find("Slots").transform)
        {
            // Locks every slot so only the ones SetBoxCollider2D enables later accept swipes.
            if (obj.GetComponent<BoxCollider2D>()) { obj.GetComponent<BoxCollider2D>().enabled = false; }
        }

        //操作系UIを押せないように
        TutorialControlButtons(false);

        // Blocks until the sheet fade-in finishes before the first message advances.
        yield return m_Tm.SeatFadeIn();
        //---文章送り
        m_IsNext = true;
        while (!m_IsNext) yield return null;
        m_IsNext = false;
        //----------

        m_Anim.SetTrigger("Next");

        //左スワイン
        //---レイヤーの設定---
        //チップスロット
        SetBoxCollider2D("/Slots/Slot_3x4", true);
        SetBoxCollider2D("/Slots/Slot_3x2", true);
        SetBoxCollider2D("/Slots/Slot_4x3", true);
        //毛筆の指動き
        while (!m_FingerAnim.gameObject.active) yield return null;
        // Polls each frame until the finger object is active, then sets the trigger.
        m_FingerAnim.SetTrigger("Left");

        //コールバックイベント
        FindObjectOfType<SessionAssistant>().TutorialActionSet(NextAction);

        //---文章送り
        while (!m_IsNext) yield return null;
        // Resumes once SessionAssistant invokes NextAction after the swipe; clearing the flag arms
        // the next wait.
        m_IsNext = false;
        //----------

        m_Anim.SetTrigger("Next");

        //左スワインフェードアウト
        StartCoroutine(m_Tm.SeatFadeOut());

        //---説明文章２---
        m_Text.text = AutoLocalization.LocalizationData.Entity.GetLocalizedText(AutoLocalization.LocalizedTextKey.PZ_TutorialLevel1_Mes3);


        // The fade-out started above is not awaited, so this half-second gap separates it from the
        // following fade-in.
        yield return new WaitForSeconds(0.5f);
        //左スワインフェードイン
        StartCoroutine(m_Tm.SeatFadeIn());

        //---指縦アニメーションをオン---
        m_FingerAnim.gameObject.transform.localPosition = Vector3.zero;
        while (!m_FingerAnim.gameObject.active) yield return null;
        m_FingerAnim.SetTrigger("Up");

        //---チップスロットを押せないように---
        SetBoxCollider2D("/Slots/Slot_3x4", false);
        // Relocks the first three slots before the slots for the upward swipe are enabled.
        SetBoxCollider2D("/Slots/Slot_3x2", false);
        SetBoxCollider2D("/Slots/Slot_4x3", false);

        yield return new WaitForSeconds(1.0f);
        //上スワイン
        SetBoxCollider2D("/Slots/Slot_0x1", true);
        SetBoxCollider2D("/Slots/Slot_1x0", true);
        SetBoxCollider2D("/Slots/Slot_2x1", true);

        //コールバックイベント
        FindObjectOfType<SessionAssistant>().TutorialActionSet(NextAction);

        //文章送り
        while (!m_IsNext) yield return null;
        m_IsNext = false;

        m_Anim.SetTrigger("Next");

        //上スワインフェードアウト
        StartCoroutine(m_Tm.SeatFadeOut());

        //---説明文章２---
        m_Text.text = AutoLocalization.LocalizationData.Entity.GetLocalizedText(AutoLocalization.LocalizedTextKey.PZ_TutorialLevel1_Mes3);

        m_Tm.SetMaskSeet("UI", -1);

        yield return new WaitForSeconds(0.5f);
        //上スワインフェードイン
        StartCoroutine(m_Tm.SeatFadeIn());

        //文章送り
        while (!m_IsNext) yield return null;
        m_Anim.SetTrigger("Next");

        //フェードアウト
        yield return StartCoroutine(m_Tm.SeatFadeOut());

        //---アクションボックスを再び有効---
        foreach (Transform obj in GameObject.Find("Slots").transform)
        {
            if (obj.GetComponent<BoxCollider2D>()) { obj.GetComponent<BoxCollider2D>().enabled = true; }
        }

        //操作系UIを押せるように
        TutorialControlButtons(true);

        //終了コールバックイベント
        FindObjectOfType<SessionAssistant>().TutorialFinishSet(TutorialComplate);

        yield return null;
    }
    #endregion
    /// <summary>
    /// Entry point for the caller; yields until the whole StartEvent sequence finishes.
    /// </summary>
    public IEnumerator TutorialEvent()
    {
        yield return StartCoroutine(StartEvent());
        yield return null;
    }
    public int GetLevel() { return m_Level; }
}
