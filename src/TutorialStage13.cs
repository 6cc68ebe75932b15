/*
 * Drives a scripted level tutorial from one coroutine that fades an overlay in and out through
 * TutorialManager, steps an Animator with "Next" triggers and pauses on the m_IsNext flag, which
 * NextAction sets from outside. Slot colliders and the pause and booster buttons are disabled
 * first; three slots are then highlighted and made tappable, and NextAction is handed to
 * SessionAssistant so its action callback ends that wait. Afterwards the slots are dimmed again,
 * every collider and button is restored, and TutorialComplate is registered as SessionAssistant's
 * finish callback.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine.UI;
using AutoLocalization;

public class TutorialStage13 : MonoBehaviour, TutorialEvent
{
    [SerializeField] private Text m_Text;
    [SerializeField] private int m_Level;
    [SerializeField] private Animator m_FingerAnim;

    private TutorialManager m_Tm;
    private Animator m_Anim;
    private bool m_IsNext;

    void Start()
    {
        // Start throws if no TutorialManager or TutorialCamera exists; every fade and mask step in
        // StartEvent uses m_Tm and m_Anim set here.
        m_Tm = GameObject.FindObjectOfType<TutorialManager>().GetComponent<TutorialManager>();
        m_Anim = GetComponent<Animator>();
        // Renders this canvas through the TutorialCamera at sorting order 10, 0.5 units in front,
        // placing the overlay above the board.
        GetComponent<Canvas>().worldCamera = GameObject.Find("TutorialCamera").GetComponent<Camera>();
        GetComponent<Canvas>().sortingOrder = 10;
        GetComponent<Canvas>().planeDistance = 0.5f;
        m_IsNext = false;
        m_Tm.Initialize();
    }

    void Update()
    {
    }

    /// <summary>
    /// Only the first "Bomb" child of the named slot is visited: each of its "Chip" grandchildren
    /// takes the given layer and order and gets a TutorialWave effect parented to the bomb.
    /// </summary>
    void ChangeSortingOrder(string _current, string _layer, int _order)
    {
        GameObject _slot = GameObject.Find(_current);
        foreach (Transform _child in _slot.transform)
        {
            if (_child.gameObject.name.Contains("Bomb"))
            {
                foreach (Transform _parts in _child.transform)
                {
                    if (_parts.gameObject.name.Contains("Chip"))
                    {
                        _parts.GetComponent<SpriteRenderer>().sortingLayerName = _layer;
                        _parts.GetComponent<SpriteRenderer>().sortingOrder = _order;
                        GameObject _effect = ContentAssistant.main.GetItem("TutorialWave");
                        _effect.transform.position = _child.transform.position;
                        _effect.transform.SetParent(_child.transform);
                    }
                }
                break;
            }
        }
    }

    /// <summary>
    /// Enabling a slot's collider also raises its bomb chips, first "Simple" child and first
    /// "Apple" child to the "UI" layer at order 3 and starts every Chip child flashing; disabling
    /// returns "Chip"-named children to the "Chips" layer, stops their flash and deletes their
    /// "TutorialWave" children.
    /// </summary>
    void SetBoxCollider2D(string _current, bool _flag)
    {
        GameObject _slot = GameObject.Find(_current);
        _slot.GetComponent<BoxCollider2D>().enabled = _flag;
        if (!_flag)
        {
            foreach (Transform _child in _slot.transform)
            {
                if (_child.gameObject.name.Contains("Chip") )
                {
                    _child.GetComponent<SpriteRenderer>().sortingLayerName = "Chips";
                    _child.GetComponent<SpriteRenderer>().sortingOrder = 3;
                    _child.GetComponent<Chip>().StopFlash();
                    foreach (Transform _parts in _child.transform)
                    {
                        if (_parts.gameObject.name.Contains("TutorialWave"))
                        {
                            Destroy(_parts.gameObject);
                        }
                    }
                }
            }
        }
        else
        {
            // Bomb
            foreach (Transform _child in _slot.transform)
            {
                // Because of the break, only the first chip under each bomb gets a wave.
                if (_child.gameObject.name.Contains("Bomb"))
                {
                    foreach (Transform _parts in _child.transform)
                    {
                        if (_parts.gameObject.name.Contains("Chip"))
                        {
                            _parts.GetComponent<SpriteRenderer>().sortingLayerName = "UI";
                            _parts.GetComponent<SpriteRenderer>().sortingOrder = 3;
                            GameObject _effect = ContentAssistant.main.GetItem("TutorialWave");
                            _effect.transform.position = _parts.transform.position;
                            _effect.transform.SetParent(_parts.transform);
                            break;
                        }
                    }
                }
            }
            //Simple
            foreach (Transform _child in _slot.transform)
            {
                if (_child.gameObject.name.Contains("Simple"))
                {
                    _child.GetComponent<SpriteRenderer>().sortingLayerName = "UI";
                    _child.GetComponent<SpriteRenderer>().sortingOrder = 3;
                    GameObject _effect = ContentAssistant.main.GetItem("TutorialWave");
                    _effect.transform.position = _child.transform.position;
                    _effect.transform.SetParent(_child.transform.transform);
                    break;
                }
            }
            //Apple
            foreach (Transform _child in _slot.transform)
            {
                if (_child.gameObject.name.Contains("Apple"))
                {
                    _child.GetComponent<SpriteRenderer>().sortingLayerName = "UI";
                    _child.GetComponent<SpriteRenderer>().sortingOrder = 3;
                    _child.GetComponent<Apple>().m_Canvas.sortingLayerName = "UI";
                    _child.GetComponent<Apple>().m_Canvas.sortingOrder = 3;
                    break;
                }
            }
            //Other
            foreach (Transform _child in _slot.transform)
            {
                if (_child.GetComponent<Chip>() != null)
                {
                    _child.GetComponent<Chip>().Flashing();
                    continue;
                }
            }
        }
    }

    /// <summary>
    /// Called by SessionAssistant after TutorialActionSet, or by anything else holding this
    /// delegate; releases the current wait in StartEvent.
    /// </summary>
    public void NextAction() { m_IsNext = true; }

    /// <summary>
    /// Writes 1 to PlayerPrefs under the tutorial key joined with m_Level, then destroys this
    /// object, ending its coroutines.
    /// </summary>
    public void TutorialComplate()
    {
        PlayerPrefs.SetInt(TutorialAssistant.main.m_TutorialKey + m_Level, 1);
        Debug.Log(TutorialAssistant.main.m_TutorialKey + m_Level + " Compleate");
        Destroy(this.gameObject);
    }

    private void DestroyTutorialWave()
    {
        // Destroys the GameObject of each ParticleEffect found anywhere in the scene.
        ParticleEffect[] _particle = FindObjectsOfType<ParticleEffect>();
        foreach (ParticleEffect _item in _particle)
        {
            Destroy(_item.transform.gameObject);
        }
    }

    /// <summary>
    /// Toggles only Button.enabled on the pause button and six boosters; each GameObject.Find path
    /// must exist.
    /// </summary>
    private void TutorialControlButtons(bool _switch)
    {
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
        // Locks every slot; the same loop at the end switches every collider back on.
        foreach (Transform _child in GameObject.Find("Slots").transform)
        {
            if (_child.GetComponent<BoxCollider2D>()) _child.GetComponent<BoxCollider2D>().enabled = false;
        }
        TutorialControlButtons(false);
        yield return m_Tm.SeatFadeIn();

        // The flag is set just before the loop, so this step advances immediately after the
        // fade-in.
        m_IsNext = true;
        while (!m_IsNext) yield return null;
        m_IsNext = false;
        m_Anim.SetTrigger("Next");

        m_Tm.SetMaskSeet("UI", 2);

        while (!m_IsNext) yield return null;
        while (!m_IsNext) yield return null;
        m_IsNext = false;

        // Only these three slots become tappable and highlighted; the false calls below undo each
        // one.
        SetBoxCollider2D("/Slots/Slot_2x4", true);
        SetBoxCollider2D("/Slots/Slot_1x3", true);
        SetBoxCollider2D("/Slots/Slot_3x3", true);

        FindObjectOfType<SessionAssistant>().TutorialActionSet(NextAction);

        m_Text.text = LocalizationData.Entity.GetLocalizedText(LocalizedTextKey.PZ_TutorialLevel13_Mes2);
        m_Anim.SetTrigger("Next");
        while (!m_FingerAnim.gameObject.active) yield return null;
        m_FingerAnim.SetTrigger("Down");
        m_Tm.SetMaskSeet("UI", 1);
        while (!m_IsNext) yield return null;
        m_Anim.SetTrigger("Next");

        m_Text.text = LocalizationData.Entity.GetLocalizedText(LocalizedTextKey.PZ_TutorialLevel13_Mes3);
        // Message 3 shows while the overlay fades out, pauses half a second, and fades back in.
        yield return StartCoroutine(m_Tm.SeatFadeOut());

        yield return new WaitForSeconds(0.5f);
        yield return StartCoroutine(m_Tm.SeatFadeIn());
        SetBoxCollider2D("/Slots/Slot_2x4", false);
        SetBoxCollider2D("/Slots/Slot_1x3", false);
        SetBoxCollider2D("/Slots/Slot_3x3", false);
        // The earlier callback left the flag true; clearing it makes the loop below wait for a
        // fresh NextAction.
        m_IsNext = false;
        while (!m_IsNext) yield return null;

        m_IsNext = false;
        m_Anim.SetTrigger("Next");

        yield return StartCoroutine(m_Tm.SeatFadeOut());

        foreach (Transform _child in GameObject.Find("Slots").transform)
        {
            if (_child.GetComponent<BoxCollider2D>()) _child.GetComponent<BoxCollider2D>().enabled = true;
        }
        TutorialControlButtons(true);

        // Completion is saved only when SessionAssistant invokes TutorialComplate.
        FindObjectOfType<SessionAssistant>().TutorialFinishSet(TutorialComplate);
        yield return null;
    }

    //=====================================================
    //  OTHERS
    //=====================================================
    public IEnumerator TutorialEvent()
    {
        // Runs StartEvent to its end, then yields one extra frame.
        yield return StartCoroutine(StartEvent());
        yield return null;
    }

    public int GetLevel()
    {
        return m_Level;
    }
}
