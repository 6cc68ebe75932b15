/*
 * Runs a scripted, step-by-step tutorial for one level as a coroutine that guides the player
 * through a few board moves. Start sets up the tutorial canvas and the TutorialManager. StartEvent
 * then moves through the steps, and each step waits until the shared m_IsNext flag is set by
 * NextAction, which is registered with SessionAssistant as a callback. Pieces are highlighted by
 * moving their sprites onto the "UI" sorting layer and parenting a "TutorialWave" item to them,
 * and the highlight is later undone. StartEvent uses m_Tm and m_Anim, which Start assigns, so
 * Start must run before TutorialEvent is started.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TutorialStage19 : MonoBehaviour, TutorialEvent
{
    /// <summary>
    /// Tutorial message label; StartEvent replaces its text with localized messages between steps.
    /// </summary>
    [SerializeField]
    Text m_Text;
    /// <summary>
    /// Level this tutorial belongs to; GetLevel returns it, and it becomes part of the PlayerPrefs
    /// completion key.
    /// </summary>
    [SerializeField]
    int m_Level;
    /// <summary>
    /// Finger hint animator; StartEvent waits for its GameObject to become active before it fires
    /// "Down".
    /// </summary>
    [SerializeField]
    Animator m_FingerAnim;

    /// <summary>
    /// Manager for the dimming sheet; provides the fade-in, fade-out and mask sorting calls used
    /// between steps.
    /// </summary>
    TutorialManager m_Tm;
    Animator m_Anim;
    /// <summary>
    /// Step gate shared between NextAction and StartEvent: each wait loop spins one frame at a time
    /// until it is true, and StartEvent clears it before the next wait.
    /// </summary>
    bool m_IsNext;
    // Use this for initialization
    void Start()
    {
        m_Tm = FindObjectOfType<TutorialManager>().GetComponent<TutorialManager>();
        m_Anim = GetComponent<Animator>();
        // Renders this canvas through the camera named "TutorialCamera", 0.5 units in front of it
        // at sorting order 10; GameObject.Find returns null if no object has that name, and the
        // GetComponent call would then throw.
        GetComponent<Canvas>().worldCamera = GameObject.Find("TutorialCamera").GetComponent<Camera>();
        GetComponent<Canvas>().sortingOrder = 10;
        GetComponent<Canvas>().planeDistance = 0.5f;
        m_IsNext = false;

        m_Tm.Initialize();
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Finds the first direct child of _current whose name contains "Bomb", moves each of that
    /// child's "Chip" sub-objects to the given layer and order, and parents one TutorialWave to the
    /// bomb object per matching chip.
    /// </summary>
    void ChangeSortingOrder(string _current, string _layer, int _order)
    {
        GameObject current = GameObject.Find(_current);
        foreach (Transform t in current.transform)
        {
            if (t.gameObject.name.Contains("Bomb"))
            {
                foreach (Transform chiled in t.transform)
                {
                    if (chiled.gameObject.name.Contains("Chip"))
                    {
                        chiled.GetComponent<SpriteRenderer>().sortingLayerName = _layer;
                        chiled.GetComponent<SpriteRenderer>().sortingOrder = _order;
                        GameObject obj = ContentAssistant.main.GetItem("TutorialWave");
                        obj.transform.position = t.transform.position;
                        obj.transform.SetParent(t.transform);
                    }
                }
                break;
            }
        }
    }

    /// <summary>
    /// Toggles tapping on one slot. When true it highlights the slot's content and starts every
    /// Chip flashing. When false it disables the collider, returns direct "Chip" children to layer
    /// "Chips" at order 3, stops their flashing and destroys their TutorialWave children.
    /// </summary>
    void SetBoxCollider2D(string _current, bool _flag)
    {
        GameObject current = GameObject.Find(_current);
        current.GetComponent<BoxCollider2D>().enabled = _flag;
        if (!_flag)
        {
            foreach (Transform g in current.transform)
            {
                if (g.gameObject.name.Contains("Chip"))
                {
                    g.GetComponent<SpriteRenderer>().sortingLayerName = "Chips";
                    g.GetComponent<SpriteRenderer>().sortingOrder = 3;
                    g.GetComponent<Chip>().StopFlash();
                    foreach (Transform c in g.transform)
                        if (c.gameObject.name.Contains("TutorialWave"))
                            Destroy(c.gameObject);
                }
            }
        }
        else
        {
            // For each "Bomb" child, only the first "Chip" sub-object is raised, because of the
            // inner break.
            foreach (Transform t in current.transform)
            {
                if (t.gameObject.name.Contains("Bomb"))
                {
                    foreach (Transform chiled in t.transform)
                    {
                        if (chiled.gameObject.name.Contains("Chip"))
                        {
                            chiled.GetComponent<SpriteRenderer>().sortingLayerName = "UI";
                            chiled.GetComponent<SpriteRenderer>().sortingOrder = 3;
                            GameObject obj = ContentAssistant.main.GetItem("TutorialWave");
                            obj.transform.position = chiled.transform.position;
                            obj.transform.SetParent(chiled.transform);
                            break;
                        }
                    }
                }
            }
            // Only the first child whose name contains "Simple" is highlighted.
            foreach (Transform _chip in current.transform)
            {
                if (_chip.gameObject.name.Contains("Simple"))
                {
                    _chip.GetComponent<SpriteRenderer>().sortingLayerName = "UI";
                    _chip.GetComponent<SpriteRenderer>().sortingOrder = 3;
                    GameObject obj = ContentAssistant.main.GetItem("TutorialWave");
                    obj.transform.position = _chip.transform.position;
                    obj.transform.SetParent(_chip.transform);
                    break;
                }
            }
            foreach (Transform a in current.transform)
            {
                if (a.gameObject.name.Contains("Apple"))
                {
                    a.GetComponent<SpriteRenderer>().sortingLayerName = "UI";
                    a.GetComponent<SpriteRenderer>().sortingOrder = 3;
                    // The Apple's own canvas is raised too, so its overlay still draws above the
                    // dimming sheet.
                    a.GetComponent<Apple>().m_Canvas.sortingLayerName = "UI";
                    a.GetComponent<Apple>().m_Canvas.sortingOrder = 3;
                    break;
                }
            }
            foreach (Transform chip in current.transform)
            {
                if (chip.GetComponent<Chip>() != null)
                {
                    chip.GetComponent<Chip>().Flashing();
                    continue;
                }
            }
        }

    }

    /// <summary>
    /// Opens the current step gate in StartEvent; it is handed to
    /// SessionAssistant.TutorialActionSet so that code can advance the tutorial.
    /// </summary>
    public void NextAction()
    {
        m_IsNext = true;
    }

    /// <summary>
    /// Stores 1 under the tutorial key joined with the level number, so level 19 adds "19" to the
    /// key. It then destroys this tutorial object, which also stops the coroutines it runs.
    /// </summary>
    public void TutorialComplate()
    {
        PlayerPrefs.SetInt(TutorialAssistant.main.m_TutorialKey + m_Level, 1);
        Debug.Log(TutorialAssistant.main.m_TutorialKey + m_Level + " Compleate");
        Destroy(gameObject);
    }

    /// <summary>
    /// Destroys the GameObject of every ParticleEffect found in the scene, not only the tutorial
    /// waves.
    /// </summary>
    void DestroyTutorialWave()
    {
        var effects = FindObjectsOfType<ParticleEffect>();
        foreach (ParticleEffect e in effects)
        {
            Destroy(e.transform.gameObject);
        }
    }

    /// <summary>
    /// Enables or disables the Button component on the pause button and on boosters 1 to 6. Each
    /// absolute path must exist, or Find returns null and the GetComponent call throws.
    /// </summary>
    void TutorialControlButtons(bool _switch)
    {
        var pauseButton = GameObject.Find("UI/Field/Portrait/StopButton/PauseButton").GetComponent<Button>();
        pauseButton.enabled = _switch;
        var boosterButton = GameObject.Find("UI/Field/Portrait/BottomBar/BoosterPanel/BoosterGrid/MUBooster1").GetComponent<Button>();
        boosterButton.enabled = _switch;

        boosterButton = GameObject.Find("UI/Field/Portrait/BottomBar/BoosterPanel/BoosterGrid/MUBooster2").GetComponent<Button>();
        boosterButton.enabled = _switch;

        boosterButton = GameObject.Find("UI/Field/Portrait/BottomBar/BoosterPanel/BoosterGrid/MUBooster3").GetComponent<Button>();
        boosterButton.enabled = _switch;

        boosterButton = GameObject.Find("UI/Field/Portrait/BottomBar/BoosterPanel/BoosterGrid/MUBooster4").GetComponent<Button>();
        boosterButton.enabled = _switch;

        boosterButton = GameObject.Find("UI/Field/Portrait/BottomBar/BoosterPanel/BoosterGrid/MUBooster5").GetComponent<Button>();
        boosterButton.enabled = _switch;

        boosterButton = GameObject.Find("UI/Field/Portrait/BottomBar/BoosterPanel/BoosterGrid/MUBooster6").GetComponent<Button>();
        boosterButton.enabled = _switch;
    }

    IEnumerator StartEvent()
    {
        // Disables every slot collider so that, during the intro, the player can only tap what
        // later steps re-enable.
        foreach (Transform slot in GameObject.Find("Slots").transform)
        {
            if (slot.GetComponent<BoxCollider2D>())
                slot.GetComponent<BoxCollider2D>().enabled = false;
        }
        TutorialControlButtons(false);
        yield return m_Tm.SeatFadeIn();
        m_IsNext = true;
        while (!m_IsNext)
        {
            yield return null;
        }


        m_IsNext = false;
        m_Anim.SetTrigger("Next");
        m_Tm.SetMaskSeet("UI", 2);
        while (!m_IsNext)
        {
            yield return null;
        }
        while (!m_IsNext)
        {
            yield return null;
        }

        m_IsNext = false;
        // Only these three slots become tappable and highlighted for the guided move.
        SetBoxCollider2D("/Slots/Slot_3x2", true);
        SetBoxCollider2D("/Slots/Slot_4x3", true);
        SetBoxCollider2D("/Slots/Slot_5x2", true);
        // Registers NextAction, so the wait after the finger hint ends when SessionAssistant
        // invokes the callback.
        FindObjectOfType<SessionAssistant>().TutorialActionSet(NextAction);
        m_Text.text = AutoLocalization.SingletonScriptableObject<AutoLocalization.LocalizationData>.Entity.GetLocalizedText(AutoLocalization.LocalizedTextKey.PZ_TutorialLevel19_Mes2);
        m_Anim.SetTrigger("Next");
        while (!m_FingerAnim.gameObject.active)
        {
            yield return null;
        }
        m_FingerAnim.SetTrigger("Down");
        // Lowers the mask sort order from 2 to 1, so the UI-layer pieces raised at order 3 show
        // above it.
        m_Tm.SetMaskSeet("UI", 1);
        while (!m_IsNext)
        {
            yield return null;
        }
        m_Anim.SetTrigger("Next");
        m_Text.text = AutoLocalization.SingletonScriptableObject<AutoLocalization.LocalizationData>.Entity.GetLocalizedText(AutoLocalization.LocalizedTextKey.PZ_TutorialLevel19_Mes3);
        yield return StartCoroutine(m_Tm.SeatFadeOut());
        yield return new WaitForSeconds(0.5f);
        yield return StartCoroutine(m_Tm.SeatFadeIn());
        // Disabling the three slots reverses their highlight before the sugar step starts.
        SetBoxCollider2D("/Slots/Slot_3x2", false);
        SetBoxCollider2D("/Slots/Slot_4x3", false);
        SetBoxCollider2D("/Slots/Slot_5x2", false);

        // Requires a SugarChip with a child named "Chip" in the scene; otherwise suger or
        // sugerSprite stays null and the restore code below throws.
        GameObject suger = FindObjectOfType<SugarChip>().gameObject;
        GameObject sugerTutorialEf = null;
        SpriteRenderer sugerSprite = null;
        foreach (Transform c in suger.transform)
        {
            if (c.gameObject.name.Contains("Chip"))
            {
                sugerSprite = c.GetComponent<SpriteRenderer>();
                sugerSprite.sortingLayerName = "UI";
                sugerSprite.sortingOrder = 3;
                sugerTutorialEf = ContentAssistant.main.GetItem("TutorialWave");
                sugerTutorialEf.transform.position = c.transform.position;
                sugerTutorialEf.transform.SetParent(c.transform);
                break;
            }
        }
        // Every object tagged "SugarPoint" is raised and gets a wave, and the waves are kept in
        // cupEffects so they can be destroyed after the step.
        GameObject[] cups = GameObject.FindGameObjectsWithTag("SugarPoint");
        List<GameObject> cupEffects = new List<GameObject>();
        foreach (GameObject o in cups)
        {
            o.GetComponent<SpriteRenderer>().sortingLayerName = "UI";
            o.GetComponent<SpriteRenderer>().sortingOrder = 3;
            GameObject obj = ContentAssistant.main.GetItem("TutorialWave");
            obj.transform.position = o.transform.position;
            obj.transform.SetParent(o.transform);
            cupEffects.Add(obj);
        }

        m_IsNext = false;
        while (!m_IsNext)
        {
            yield return null;
        }
        foreach (var item in cupEffects)
        {
            Destroy(item);
        }

        Destroy(sugerTutorialEf);
        sugerSprite.sortingLayerName = "Chips";
        // The sugar sprite returns to layer "Chips" at order 10, not the order 3 used for other
        // chips.
        sugerSprite.sortingOrder = 10;
        m_IsNext = false;

        m_Anim.SetTrigger("Next");
        yield return StartCoroutine(m_Tm.SeatFadeOut());
        // Re-enables every slot and all control buttons, undoing the lock applied at the start.
        foreach (Transform slot in GameObject.Find("Slots").transform)
        {
            if (slot.GetComponent<BoxCollider2D>())
                slot.GetComponent<BoxCollider2D>().enabled = true;
        }
        TutorialControlButtons(true);
        // Completion is deferred: TutorialComplate is handed to SessionAssistant instead of being
        // called here.
        FindObjectOfType<SessionAssistant>().TutorialFinishSet(TutorialComplate);
        yield return null;
    }

    /// <summary>
    /// Entry point for outside callers; it runs the whole StartEvent sequence and then waits one
    /// more frame.
    /// </summary>
    public IEnumerator TutorialEvent()
    {
        yield return StartCoroutine(StartEvent());
        yield return null;
    }
    public int GetLevel()
    {
        return m_Level;
    }
}
