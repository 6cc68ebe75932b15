/*
 * Scripts a tutorial overlay: Start puts the Canvas on the TutorialCamera and initializes the
 * TutorialManager, and TutorialEvent runs StartEvent, which locks every slot collider and the
 * pause and booster buttons and fades in a sheet. The sequence raises a mask and places a large
 * wave effect on the NyameCounter. It then enables three named slots whose bombs, simple bombs,
 * apples and chips are lifted onto the UI layer and flashed, while a finger plays its Up animation
 * and 225 is added to the counter. Progress is gated by m_IsNext, set by NextAction and cleared by
 * the coroutine. At the end controls are unlocked and TutorialComplate is registered to save the
 * level as done and destroy the overlay.
 */
using GUIAnimatorNS;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class TutorialStage10 : MonoBehaviour, TutorialEvent
{
    #region field
    [SerializeField]
    private Text m_Text;

    /// <summary>
    /// Combined with TutorialAssistant.main.m_TutorialKey to form the PlayerPrefs key written on
    /// completion, and returned by GetLevel.
    /// </summary>
    [SerializeField]
    private int m_Level;

    [SerializeField]
    private Animator m_FingerAnim;

    private TutorialManager m_Tm;

    private Animator m_Anim;

    /// <summary>
    /// Set by NextAction and cleared by StartEvent; each while loop in StartEvent waits on it.
    /// </summary>
    private bool m_IsNext;
    #endregion
    #region unityfunc
    private void Start()
    {
        m_Tm = FindObjectOfType<TutorialManager>().GetComponent<TutorialManager>();
        //---アニメイター---
        m_Anim = GetComponent<Animator>();

        // Draws the overlay through the camera named TutorialCamera at sort order 10, half a unit
        // in front of it; if that camera is absent, Find returns null and this line throws.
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
    #region classfunc
    /// <summary>
    /// Inside the first child whose name contains "Bomb", gives every child whose name contains
    /// "Chip" the requested sorting layer and order. It creates one TutorialWave per such chip,
    /// each positioned at and parented to the bomb rather than the chip; later bombs are ignored
    /// because of the break.
    /// </summary>
    private void ChangeSortingOrder(string _current, string _layer, int _order)
    {
        GameObject item = GameObject.Find(_current);

        foreach (Transform obj in item.transform)
        {
            if (obj.gameObject.name.Contains("Bomb"))
            {
                foreach (Transform chip in obj.transform)
                {
                    if (chip.gameObject.name.Contains("Chip"))
                    {
                        chip.GetComponent<SpriteRenderer>().sortingLayerName = _layer;
                        chip.GetComponent<SpriteRenderer>().sortingOrder = _order;

                        GameObject tw = ContentAssistant.main.GetItem("TutorialWave");
                        tw.transform.position = obj.transform.position;
                        tw.transform.SetParent(obj.transform);
                    }
                }

                break;
            }
        }
    }
    /// <summary>
    /// Toggles the slot collider at the given path and changes the highlight of its pieces to
    /// match.
    /// </summary>
    private void SetBoxCollider2D(string _current, bool _flag)
    {
        GameObject item = GameObject.Find(_current);

        item.GetComponent<BoxCollider2D>().enabled = _flag;
        // Disabling undoes the highlight: every child whose name contains "Chip" goes back to the
        // Chips layer at order 3, stops flashing and loses any TutorialWave children, and the
        // return skips the enabling steps below.
        if (!_flag)
        {
            foreach (Transform obj in item.transform)
            {
                if (obj.gameObject.name.Contains("Chip"))
                {
                    obj.GetComponent<SpriteRenderer>().sortingLayerName = "Chips";
                    obj.GetComponent<SpriteRenderer>().sortingOrder = 3;

                    obj.GetComponent<Chip>().StopFlash();

                    foreach (Transform wave in obj.transform)
                    {
                        if (wave.gameObject.name.Contains("TutorialWave")) Destroy(wave.gameObject);
                    }
                }
            }
            return;
        }

        //---ボム内チップのレイヤー設定---
        foreach (Transform obj in item.transform)
        {
            // For each Bomb child, only its first Chip child is lifted to UI order 3 and given a
            // wave, since the break below leaves only the inner loop.
            if (obj.gameObject.name.Contains("Bomb"))
            {
                foreach (Transform chip in obj.transform)
                {
                    if (chip.gameObject.name.Contains("Chip"))
                    {
                        chip.GetComponent<SpriteRenderer>().sortingLayerName = "UI";
                        chip.GetComponent<SpriteRenderer>().sortingOrder = 3;

                        GameObject tw = ContentAssistant.main.GetItem("TutorialWave");
                        tw.transform.position = chip.transform.position;
                        tw.transform.SetParent(chip.transform);

                        break;
                    }
                }
            }
        }

        //---簡易ボムのレイヤー設定---
        foreach (Transform obj in item.transform)
        {
            // Only the first child whose name contains "Simple" is lifted and given a wave.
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

        //---（アップル）のレイヤー設定---
        foreach (Transform obj in item.transform)
        {
            if (obj.gameObject.name.Contains("Apple"))
            {
                obj.GetComponent<SpriteRenderer>().sortingLayerName = "UI";
                obj.GetComponent<SpriteRenderer>().sortingOrder = 3;

                // The Apple's own canvas moves with its sprite, so both draw on the UI layer at
                // the same order.
                obj.GetComponent<Apple>().m_Canvas.sortingLayerName = "UI";
                obj.GetComponent<Apple>().m_Canvas.sortingOrder = 3;

                break;
            }
        }

        // Every direct child carrying a Chip component starts flashing, whatever its name.
        foreach (Transform obj in item.transform)
        {
            if (obj.GetComponent<Chip>() != null)
            {
                obj.GetComponent<Chip>().Flashing();

                continue;
            }
        }
    }
    #endregion
    #region AdvanceEvent
    public void NextAction()
    {
        m_IsNext = true;
    }
    public void TutorialComplate()
    {
        PlayerPrefs.SetInt(TutorialAssistant.main.m_TutorialKey + m_Level, 1);
        Debug.Log(TutorialAssistant.main.m_TutorialKey + m_Level + " Compleate");
        Destroy(gameObject);
    }
    #endregion
    #region solidFunc
    /// <summary>
    /// Destroys the GameObject of every ParticleEffect found in the scene, whichever object spawned
    /// it.
    /// </summary>
    private void DestroyTutorialWave()
    {
        ParticleEffect[] fx = FindObjectsOfType<ParticleEffect>();
        foreach (ParticleEffect item in fx)
        {
            Destroy(item.transform.gameObject);
        }
    }
    /// <summary>
    /// Sets Button.enabled on the pause button and booster buttons 1 to 6, each located by full
    /// hierarchy path; a missing path makes Find return null and the call throw.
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
    private IEnumerator StartEvent()
    {
        //---アクションボックスを無効---
        foreach (Transform obj in GameObject.Find("Slots").transform)
        {
            // Locks all slots so only the three enabled later can be swiped.
            if (obj.GetComponent<BoxCollider2D>()) { obj.GetComponent<BoxCollider2D>().enabled = false; }
        }

        //操作系UIを押せないように
        TutorialControlButtons(false);

        // Waits for the sheet fade-in to complete before the first message advances.
        yield return m_Tm.SeatFadeIn();

        //文章送りコールバック
        m_IsNext = true;
        while (!m_IsNext) yield return null;
        m_IsNext = false;
        //-------

        m_Anim.SetTrigger("Next");
        //---イベント開始！---
        m_Tm.SetMaskSeet("UI", 2);
        while (!m_IsNext) yield return null;

        //---イベント終了---

        while (!m_IsNext) yield return null;
        m_IsNext = false;

        // Resets the mask sheet that was raised before the waits above.
        m_Tm.SetMaskSeet("UI", -1);

        //---バブルウェーブ---
        GameObject bigWave = ContentAssistant.main.GetItem("TutorialBigWave");
        // Places the big wave on the NyameCounter object; it is destroyed once the next wait ends.
        bigWave.transform.position = FindObjectOfType<NyameCounter>().gameObject.transform.position;

        //---文章送り１---
        m_Text.text = AutoLocalization.LocalizationData.Entity.GetLocalizedText(AutoLocalization.LocalizedTextKey.PZ_TutorialLevel7_Mes2);

        //文章準備完了
        while (!m_IsNext) yield return null;

        //---バブルウェーブ---
        Destroy(bigWave);

        //---各スロットのレイヤーを設定---
        SetBoxCollider2D("/Slots/Slot_4x4", true);
        SetBoxCollider2D("/Slots/Slot_3x3", true);
        SetBoxCollider2D("/Slots/Slot_2x4", true);

        //コールバックイベント
        FindObjectOfType<SessionAssistant>().TutorialActionSet(NextAction);

        //文章送り
        m_IsNext = false;

        //---説明文章---
        m_Text.text = AutoLocalization.LocalizationData.Entity.GetLocalizedText(AutoLocalization.LocalizedTextKey.PZ_TutorialLevel7_Mes3);

        m_Anim.SetTrigger("Next");

        //---俊足の指の動き---
        while (!m_FingerAnim.gameObject.active) yield return null;
        // Polls each frame until the finger object is active, then triggers Up.
        m_FingerAnim.SetTrigger("Up");

        m_Tm.SetMaskSeet("UI", -1);

        //---ナイアガラ処理---
        NyameCounter nc = FindObjectOfType<NyameCounter>().GetComponent<NyameCounter>();
        // Adds 225 to the counter found in the scene while the swipe prompt is shown.
        nc.AddNyameCounter(225);

        while (!m_IsNext) yield return null;
        // Released once SessionAssistant calls NextAction after the swipe.
        m_IsNext = false;

        m_Anim.SetTrigger("Next");

        //フイドアウト
        yield return StartCoroutine(m_Tm.SeatFadeOut());

        //---アクションボックスを再び有効---
        foreach (Transform obj in GameObject.Find("Slots").transform)
        {
            // Unlocks every slot, reversing the lock at the start.
            if (obj.GetComponent<BoxCollider2D>()) { obj.GetComponent<BoxCollider2D>().enabled = true; }
        }

        //操作系UIを押せるように
        TutorialControlButtons(true);

        //終了コールバックイベント
        FindObjectOfType<SessionAssistant>().TutorialFinishSet(TutorialComplate);

        yield return null;
    }
    /// <summary>
    /// Entry point; yields until StartEvent finishes, so the caller resumes only after
    /// TutorialComplate has been registered.
    /// </summary>
    public IEnumerator TutorialEvent()
    {
        yield return StartCoroutine(StartEvent());

        yield return null;
    }

    public int GetLevel() { return m_Level; }
}
