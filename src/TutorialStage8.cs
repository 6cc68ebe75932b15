/*
 * Runs a scripted tutorial overlay. Start attaches its canvas to the tutorial camera and resets
 * the mask; TutorialEvent then runs StartEvent, which locks slot taps, the timer and the pause and
 * booster buttons, fades the mask in and steps through animator triggers and localized messages,
 * each step waiting until NextAction sets m_IsNext. Afterwards it restores the controls and hands
 * TutorialComplate to SessionAssistant, which saves the completion flag and removes this object.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using AutoLocalization;
using UnityEngine.Events;

public class TutorialStage8 : MonoBehaviour, TutorialEvent {

    //変数
    private TutorialManager m_Tm;
    private Animator m_Anim;
    private bool m_IsNext;
    [SerializeField]
    private Text m_Text;
    [SerializeField]
    private int m_Level;
    [SerializeField]
    private Animator m_FingerAnim;



    private void Start()
    {
        // Requires a TutorialManager in the scene and an active object named TutorialCamera; the
        // canvas is placed at order 10 and 0.5 in front of that camera.
        m_Tm = FindObjectOfType<TutorialManager>().GetComponent<TutorialManager>();
        m_Anim = GetComponent<Animator>();
        GetComponent<Canvas>().worldCamera = GameObject.Find("TutorialCamera").GetComponent<Camera>();
        GetComponent<Canvas>().sortingOrder = 10;
        GetComponent<Canvas>().planeDistance = 0.5f;
        m_IsNext = false;
        m_Tm.Initialize();
    }

    private void Update()
    {

    }

    /// <summary>
    /// Under the named object, only the first child whose name contains Bomb is handled: its Chip
    /// children move to the given layer and order, and each gets a TutorialWave item attached.
    /// </summary>
    private void ChangeSortingOrder(string _current, string _layer, int _order)
    {
        GameObject lCurrentGameobject = GameObject.Find(_current);
        foreach (Transform obj in lCurrentGameobject.transform)
        {
            if (obj.gameObject.name.Contains("Bomb"))
            {
                foreach (Transform child in obj.transform)
                {
                    if (child.gameObject.name.Contains("Chip"))
                    {
                        child.GetComponent<SpriteRenderer>().sortingLayerName = _layer;
                        child.GetComponent<SpriteRenderer>().sortingOrder = _order;
                        GameObject lWave = ContentAssistant.main.GetItem("TutorialWave");
                        lWave.transform.position = child.transform.position;
                        lWave.transform.SetParent(child.transform);
                    }
                }
                break;
            }
        }
    }

    private void SetBoxCollider2D(string _current, bool _flag)
    {
        // Toggles the named object's collider; false puts highlighted chips back, while true
        // raises chosen children to the UI layer at order 3 and starts every chip flashing.
        GameObject lCurrent = GameObject.Find(_current);
        lCurrent.GetComponent<BoxCollider2D>().enabled = _flag;
        if (_flag == false)
        {
            foreach (Transform obj in lCurrent.transform)
            {
                // Each Chip child returns to the Chips layer at order 3, stops flashing and loses
                // any TutorialWave children.
                if (obj.gameObject.name.Contains("Chip"))
                {
                    obj.GetComponent<SpriteRenderer>().sortingLayerName = "Chips";
                    obj.GetComponent<SpriteRenderer>().sortingOrder = 3;
                    obj.GetComponent<Chip>().StopFlash();
                    foreach (Transform child in obj.transform)
                    {
                        if (child.gameObject.name.Contains("TutorialWave"))
                        {
                            Destroy(child.gameObject);
                        }
                    }
                }
            }
        }
        else
        {
            foreach (Transform obj in lCurrent.transform)
            {
                if (obj.gameObject.name.Contains("Bomb"))
                {
                    foreach (Transform child in obj.transform)
                    {
                        if (child.gameObject.name.Contains("Chip"))
                        {
                            child.GetComponent<SpriteRenderer>().sortingLayerName = "UI";
                            child.GetComponent<SpriteRenderer>().sortingOrder = 3;
                            GameObject lWave = ContentAssistant.main.GetItem("TutorialWave");
                            lWave.transform.position = child.transform.position;
                            lWave.transform.SetParent(child.transform);
                            // This break leaves only the inner loop, so the first Chip under each
                            // Bomb child is raised.
                            break;
                        }
                    }
                }
            }
            foreach (Transform obj in lCurrent.transform)
            {
                if (obj.gameObject.name.Contains("Simple"))
                {
                    obj.GetComponent<SpriteRenderer>().sortingLayerName = "UI";
                    obj.GetComponent<SpriteRenderer>().sortingOrder = 3;
                    GameObject lWave = ContentAssistant.main.GetItem("TutorialWave");
                    lWave.transform.position = obj.transform.position;
                    lWave.transform.SetParent(obj.transform);
                    // Only the first child named Simple is raised.
                    break;
                }
            }
            foreach (Transform obj in lCurrent.transform)
            {
                if (obj.gameObject.name.Contains("Apple"))
                {
                    // Only the first child named Apple is raised, and its canvas is moved to the
                    // same layer and order.
                    obj.GetComponent<SpriteRenderer>().sortingLayerName = "UI";
                    obj.GetComponent<SpriteRenderer>().sortingOrder = 3;
                    obj.GetComponent<Apple>().m_Canvas.sortingLayerName = "UI";
                    obj.GetComponent<Apple>().m_Canvas.sortingOrder = 3;
                    break;
                }
            }
            foreach (Transform obj in lCurrent.transform)
            {
                // Every child with a Chip component flashes, raised or not.
                if (obj.GetComponent<Chip>() != null)
                {
                    obj.GetComponent<Chip>().Flashing();
                    continue;
                }
            }
        }
    }

    public void NextAction()
    {
        // Each wait loop in StartEvent ends on the next frame after this sets the flag.
        m_IsNext = true;
    }

    public void TutorialComplate()
    {
        // Stores 1 under the key prefix plus the level, so later runs can detect the completion;
        // destroying the object ends the overlay.
        PlayerPrefs.SetInt(TutorialAssistant.main.m_TutorialKey + m_Level, 1);
        Debug.Log(TutorialAssistant.main.m_TutorialKey + m_Level + " Compleate");
        Destroy(gameObject);
    }

    private void DestroyTutorialWave()
    {
        ParticleEffect[] lList = FindObjectsOfType<ParticleEffect>();
        foreach (ParticleEffect obj in lList)
        {
            Destroy(obj.transform.gameObject);
        }
    }

    private void TutorialControlButtons(bool _switch)
    {
        // GameObject.Find only sees active objects, so the pause button and all six booster
        // buttons must exist and be active at these paths.
        GameObject.Find("UI/Field/Portrait/StopButton/PauseButton").GetComponent<Button>().enabled = _switch;
        GameObject.Find("UI/Field/Portrait/BottomBar/BoosterPanel/BoosterGrid/MUBooster1").GetComponent<Button>().enabled = _switch;
        GameObject.Find("UI/Field/Portrait/BottomBar/BoosterPanel/BoosterGrid/MUBooster2").GetComponent<Button>().enabled = _switch;
        GameObject.Find("UI/Field/Portrait/BottomBar/BoosterPanel/BoosterGrid/MUBooster3").GetComponent<Button>().enabled = _switch;
        GameObject.Find("UI/Field/Portrait/BottomBar/BoosterPanel/BoosterGrid/MUBooster4").GetComponent<Button>().enabled = _switch;
        GameObject.Find("UI/Field/Portrait/BottomBar/BoosterPanel/BoosterGrid/MUBooster5").GetComponent<Button>().enabled = _switch;
        GameObject.Find("UI/Field/Portrait/BottomBar/BoosterPanel/BoosterGrid/MUBooster6").GetComponent<Button>().enabled = _switch;
    }

    private IEnumerator StartEvent()
    {
        //スロットのタップ不可
        foreach (Transform _slot in GameObject.Find("Slots").transform)
        {
            if(_slot.GetComponent<BoxCollider2D>())
            {
                _slot.GetComponent<BoxCollider2D>().enabled = false;
            }
        }
        // Stops the session timer while the tutorial holds the board.
        SessionAssistant.main.m_IsTimerCount = false;
        TutorialControlButtons(false);
        yield return m_Tm.SeatFadeIn();
        // Setting the flag here lets the first wait pass at once, so the first Next trigger
        // follows the fade without waiting for NextAction.
        m_IsNext = true;
        GameObject lBigWave = ContentAssistant.main.GetItem("TutorialBigWave");
        // Requires an active object named LimitTargetPosition for the big wave's position.
        lBigWave.transform.position = GameObject.Find("LimitTargetPosition").transform.position;
        while (!m_IsNext)
        {
            yield return null;
        }
        m_IsNext = false;
        m_Anim.SetTrigger("Next");
        // Moves the mask below order 0 on the UI layer, so UI items at order 0 and above draw over
        // it.
        m_Tm.SetMaskSeet("UI", -1);
        while (!m_IsNext)
        {
            yield return null;
        }
        // The flag is not cleared between these two loops, so one NextAction call ends both.
        while (!m_IsNext)
        {
            yield return null;
        }
        m_IsNext = false;
        m_Text.text = LocalizationData.Entity.GetLocalizedText(LocalizedTextKey.PZ_TutorialLevel8_Mes2);
        while (!m_IsNext)
        {
            yield return null;
        }
        // The flag stays set until it is cleared after the text change, so the wait that follows
        // needs a fresh NextAction.
        m_Anim.SetTrigger("Next");
        m_Text.text = LocalizationData.Entity.GetLocalizedText(LocalizedTextKey.PZ_TutorialLevel8_Mes3);
        m_IsNext = false;
        while (!m_IsNext)
        {
            yield return null;
        }
        m_IsNext = false;
        m_Anim.SetTrigger("Next");
        yield return StartCoroutine(m_Tm.SeatFadeOut());
        //スロットのタップ可能
        foreach (Transform _slot in GameObject.Find("Slots").transform)
        {
            // The slot colliders come back only after the fade-out has finished.
            if (_slot.GetComponent<BoxCollider2D>())
            {
                _slot.GetComponent<BoxCollider2D>().enabled = true;
            }
        }
        TutorialControlButtons(true);
        // Hands TutorialComplate to SessionAssistant instead of calling it, so completion is saved
        // when SessionAssistant invokes it.
        FindObjectOfType<SessionAssistant>().TutorialFinishSet(TutorialComplate);
        // Waits one frame before the timer restarts and the big wave is removed.
        yield return null;
        SessionAssistant.main.m_IsTimerCount = true;
        Destroy(lBigWave);
    }
    public IEnumerator TutorialEvent()
    {
        // Entry point for the TutorialEvent interface; it finishes when the whole StartEvent
        // sequence has run.
        yield return StartCoroutine(StartEvent());
        yield return null;
    }

    public int GetLevel()
    {
        return m_Level;
    }
}
