/*
 * Runs a level tutorial as one coroutine that fades an overlay through TutorialManager, steps an
 * Animator with "Next" triggers and pauses on the m_IsNext flag between steps. NextAction sets
 * that flag from outside the coroutine, and it is handed as a callback to the first booster button
 * and to the BoosterBomb, so those waits end when those components call it. Slot colliders and the
 * pause and booster buttons are disabled during the steps, one slot is lifted onto the "UI"
 * sorting layer to stand out, and all of them are restored before TutorialComplate is registered
 * with SessionAssistant.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine.UI;
using AutoLocalization;

public class TutorialStage11 : MonoBehaviour, TutorialEvent
{
    [SerializeField] private Text m_Text;
    [SerializeField] private int m_Level;
    [SerializeField] private Animator m_FingerAnim;

    private TutorialManager m_Tm;
    private Animator m_Anim;
    private bool m_IsNext;

    void Start()
    {
        // Start throws if no TutorialManager exists; StartEvent relies on m_Tm and m_Anim being
        // set here.
        m_Tm = GameObject.FindObjectOfType<TutorialManager>().GetComponent<TutorialManager>();
        m_Anim = GetComponent<Animator>();
        // Has this canvas rendered by the TutorialCamera at sorting order 10, half a unit from the
        // camera, so the overlay draws above the board.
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
    /// For the first child of the named slot whose name contains "Bomb", gives every "Chip"
    /// grandchild the given sorting layer and order and parents a TutorialWave effect to that bomb
    /// child. The break means later bomb children are never visited, and a slot path that
    /// GameObject.Find cannot resolve throws.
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
    /// Switches a slot's collider together with its highlight. Enabling lifts each bomb's first
    /// chip, the first "Simple" child and the first "Apple" child (with its canvas) to the "UI"
    /// layer at order 3, attaches TutorialWave effects to the first two, and starts every Chip
    /// child flashing. Disabling returns direct "Chip"-named children to the "Chips" layer, stops
    /// their flash and destroys their "TutorialWave"-named children.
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
                // Every bomb child is visited, but the inner break limits the highlight to its
                // first "Chip" grandchild.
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
    /// Releases whichever while (!m_IsNext) loop StartEvent is currently waiting in.
    /// </summary>
    public void NextAction() { m_IsNext = true; }

    /// <summary>
    /// Stores 1 in PlayerPrefs under a key built from the tutorial key and m_Level, then destroys
    /// this object, which also ends its coroutines.
    /// </summary>
    public void TutorialComplate()
    {
        PlayerPrefs.SetInt(TutorialAssistant.main.m_TutorialKey + m_Level, 1);
        Debug.Log(TutorialAssistant.main.m_TutorialKey + m_Level + " Compleate");
        Destroy(this.gameObject);
    }

    private void DestroyTutorialWave()
    {
        // Scene-wide: destroys the GameObject of every ParticleEffect, not only those spawned
        // here.
        ParticleEffect[] _particle = FindObjectsOfType<ParticleEffect>();
        foreach (ParticleEffect _item in _particle)
        {
            Destroy(_item.transform.gameObject);
        }
    }

    /// <summary>
    /// Only Button.enabled changes, so the buttons stay visible; every path must exist or Find
    /// returns null and this throws.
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
        // Locks every slot during the tutorial; the matching loop at the end turns every collider
        // back on regardless of its earlier state.
        foreach (Transform _child in GameObject.Find("Slots").transform)
        {
            if (_child.GetComponent<BoxCollider2D>()) _child.GetComponent<BoxCollider2D>().enabled = false;
        }
        TutorialControlButtons(false);
        SessionAssistant.main.m_IsTutorialed = true;
        yield return m_Tm.SeatFadeIn();

        // Setting the flag just before the loop lets this first wait pass at once, so the reset
        // and trigger advance one step right after the fade-in.
        m_IsNext = true;
        while (!m_IsNext) yield return null;
        m_IsNext = false;
        m_Anim.SetTrigger("Next");

        m_Tm.SetMaskSeet("UI", 1);

        while (!m_IsNext) yield return null;
        while (!m_IsNext) yield return null;
        m_IsNext = false;
        m_Anim.SetTrigger("Next");

        m_Tm.SetMaskSeet("UI", -1);

        GameObject _bigWave = ContentAssistant.main.GetItem("TutorialBigWave");
        _bigWave.transform.position = GameObject.Find("UI/Field/Portrait/BottomBar/BoosterPanel/BoosterGrid/MUBooster1").transform.position;
        // Adds one to the local profile's salmon0 count; CheckBoosterCounter and the counter
        // Refresh are called after the 0.1 s wait.
        ProfileAssistant.main.local_profile["salmon0"]++;
        yield return new WaitForSeconds(0.1f);
        BoosterButton _booster = GameObject.Find("UI/Field/Portrait/BottomBar/BoosterPanel/BoosterGrid/MUBooster1").GetComponent<BoosterButton>();
        _booster.TutorialActionSet(NextAction);
        _booster.CheckBoosterCounter();
        var _counter = GameObject.Find("UI/Field/Portrait/BottomBar/BoosterPanel/BoosterGrid/MUBooster1/CounterBR/CounterMask>0/Text").GetComponent<ItemCounter>();
        _counter.Refresh();
        // TutorialControlButtons(false) disabled this button, so it alone is re-enabled; pause and
        // the other boosters stay off.
        GameObject.Find("UI/Field/Portrait/BottomBar/BoosterPanel/BoosterGrid/MUBooster1").GetComponent<Button>().enabled = true;

        m_Text.text = LocalizationData.Entity.GetLocalizedText(LocalizedTextKey.PZ_TutorialLevel11_Mes2);
        while (!m_IsNext) yield return null;

        Destroy(_bigWave);

        // Slot_3x6 is the only slot whose collider comes back on, making it the only tappable
        // cell.
        SetBoxCollider2D("/Slots/Slot_3x6", true);
        yield return new WaitForSeconds(0.1f);
        // The BoosterBomb is searched for only after the wait; if none exists, FindObjectOfType
        // returns null and this line throws.
        FindObjectOfType<BoosterBomb>().TutorialActionSet(NextAction);
        // The booster's callback left the flag true; without this reset the next wait would pass
        // before the bomb calls back.
        m_IsNext = false;
        m_Text.text = LocalizationData.Entity.GetLocalizedText(LocalizedTextKey.PZ_TutorialLevel11_Mes3);
        m_Anim.SetTrigger("Next");
        m_Tm.SetMaskSeet("UI", 1);
        while (!m_IsNext) yield return null;
        m_IsNext = false;
        m_Anim.SetTrigger("Next");

        // Removes the slot's highlight and disables its collider before the fade-out, ahead of
        // restoring all colliders and buttons.
        SetBoxCollider2D("/Slots/Slot_3x6", false);
        yield return StartCoroutine(m_Tm.SeatFadeOut());

        foreach (Transform _child in GameObject.Find("Slots").transform)
        {
            if (_child.GetComponent<BoxCollider2D>()) _child.GetComponent<BoxCollider2D>().enabled = true;
        }
        TutorialControlButtons(true);
        SessionAssistant.main.m_IsTutorialed = false;
        // The PlayerPrefs flag is written only when SessionAssistant invokes this callback.
        FindObjectOfType<SessionAssistant>().TutorialFinishSet(TutorialComplate);
        yield return null;
    }

    //=====================================================
    //  OTHERS
    //=====================================================
    public IEnumerator TutorialEvent()
    {
        // Waits for StartEvent to finish, then yields one extra frame.
        yield return StartCoroutine(StartEvent());
        yield return null;
    }

    public int GetLevel()
    {
        return m_Level;
    }
}
