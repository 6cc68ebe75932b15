/*
 * Runs the booster tutorial as a coroutine, using the same helpers and m_IsNext handshake as
 * TutorialStage2. StartEvent locks the slot colliders and control buttons and raises
 * SessionAssistant.main.m_IsTutorialed. It then adds one salmon1 to the local profile, refreshes
 * the MUBooster2 button and its counter, and enables only that button, with NextAction attached.
 * After the booster is used, only Slot_3x6 is enabled and NextAction goes to the BoosterHLine in
 * the scene. When that callback fires, colliders, buttons and the flag are restored and
 * TutorialComplate is registered with the session.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TutorialStage21 : MonoBehaviour, TutorialEvent{
    /// <summary>
    /// Message label; its text is replaced with localized strings as the steps advance.
    /// </summary>
    [SerializeField]
    private Text m_Text;
    /// <summary>
    /// Level number; it is appended to the tutorial key for the PlayerPrefs completion flag and
    /// returned by GetLevel.
    /// </summary>
    [SerializeField]
    private int m_Level;
    [SerializeField]
    private Animator m_FingerAnim;
    private TutorialManager m_Tm;
    private Animator m_Anim;
    /// <summary>
    /// Handshake flag: StartEvent clears it and polls it each frame, and NextAction sets it.
    /// </summary>
    private bool m_IsNext;
    void Start(){
        m_Tm = FindObjectOfType<TutorialManager>().GetComponent<TutorialManager>();
        m_Anim = GetComponent<Animator>();
        // A GameObject named TutorialCamera with a Camera must exist when Start runs, or this line
        // fails on null.
        GetComponent<Canvas>().worldCamera = GameObject.Find("TutorialCamera").GetComponent<Camera>();
        GetComponent<Canvas>().sortingOrder = 10;
        GetComponent<Canvas>().planeDistance = 0.5f;
        m_IsNext = false;
        m_Tm.Initialize();
    }
    void Update(){
    }
    /// <summary>
    /// Moves every Chip-named child of the slot's first Bomb child to the given layer and order,
    /// with a TutorialWave item parented at the Bomb for each.
    /// </summary>
    void ChangeSortingOrder(string _current, string _layer, int _order){
        GameObject slot = GameObject.Find(_current);
        foreach(Transform trans  in slot.transform){
            if(trans.gameObject.name.Contains("Bomb")){
                foreach(Transform itr in trans.transform){
                    if(itr.gameObject.name.Contains("Chip")){
                        itr.GetComponent<SpriteRenderer>().sortingLayerName = _layer;
                        itr.GetComponent<SpriteRenderer>().sortingOrder = _order;
                        GameObject _wave = ContentAssistant.main.GetItem("TutorialWave");
                        _wave.transform.position = trans.transform.position;
                        _wave.transform.SetParent(trans.transform);
                    }
                }
                break;
            }
        }
    }
    /// <summary>
    /// Disabling resets Chip-named children to layer Chips order 3, stops flashing and destroys
    /// their waves. Enabling raises Bomb chips, the first Simple and the first Apple child to UI
    /// order 3, and flashes every child with a Chip component.
    /// </summary>
    void SetBoxCollider2D(string _current, bool _flag){
        GameObject slot = GameObject.Find(_current);
        slot.GetComponent<BoxCollider2D>().enabled = _flag;
        if(!_flag){
            foreach(Transform trans  in slot.transform){
                if(trans.gameObject.name.Contains("Chip")){
                    trans.GetComponent<SpriteRenderer>().sortingLayerName = "Chips";
                    trans.GetComponent<SpriteRenderer>().sortingOrder = 3;
                    trans.GetComponent<Chip>().StopFlash();
                    foreach(Transform itr in trans.transform){
                        if(itr.gameObject.name.Contains("TutorialWave")){
                            // Destroy is deferred to the end of the frame, so the loop over trans
                            // is not disturbed.
                            Destroy(itr.gameObject);
                        }
                    }
                }
            }
        }else{
            foreach(Transform trans  in slot.transform){
                if(trans.gameObject.name.Contains("Bomb")){
                    foreach(Transform itr in trans.transform){
                        if(itr.gameObject.name.Contains("Chip")){
                            itr.GetComponent<SpriteRenderer>().sortingLayerName = "UI";
                            itr.GetComponent<SpriteRenderer>().sortingOrder = 3;
                            GameObject _wave = ContentAssistant.main.GetItem("TutorialWave");
                            _wave.transform.position = itr.transform.position;
                            _wave.transform.SetParent(itr.transform);
                            break;
                        }
                    }
                }
            }
            foreach(Transform trans  in slot.transform){
                if(trans.gameObject.name.Contains("Simple")){
                    trans.GetComponent<SpriteRenderer>().sortingLayerName = "UI";
                    trans.GetComponent<SpriteRenderer>().sortingOrder = 3;
                    GameObject _wave = ContentAssistant.main.GetItem("TutorialWave");
                    _wave.transform.position = trans.transform.position;
                    _wave.transform.SetParent(trans.transform);
                    break;
                }
            }
            foreach(Transform trans  in slot.transform){
                if(trans.gameObject.name.Contains("Apple")){
                    trans.GetComponent<SpriteRenderer>().sortingLayerName = "UI";
                    trans.GetComponent<SpriteRenderer>().sortingOrder = 3;
                    trans.GetComponent<Apple>().m_Canvas.sortingLayerName = "UI";
                    trans.GetComponent<Apple>().m_Canvas.sortingOrder = 3;
                    break;
                }
            }
            foreach(Transform trans in slot.transform){
                if(trans.GetComponent<Chip>() != null){
                    trans.GetComponent<Chip>().Flashing();
                    continue;
                }
            }
        }
            
    }
    /// <summary>
    /// Handed to the MUBooster2 BoosterButton and then to BoosterHLine, so their calls end the two
    /// waits.
    /// </summary>
    public void NextAction () {
        m_IsNext = true;
    }
    /// <summary>
    /// Writes 1 under the tutorial key plus m_Level, then destroys this tutorial object.
    /// </summary>
    public void TutorialComplate () {
        PlayerPrefs.SetInt(TutorialAssistant.main.m_TutorialKey + m_Level, 1);
        Debug.Log(TutorialAssistant.main.m_TutorialKey + m_Level + " Compleate");
        Destroy(gameObject);
    }
    /// <summary>
    /// Destroys every ParticleEffect object in the scene.
    /// </summary>
    void DestroyTutorialWave(){
        ParticleEffect[] tutorialwaves = FindObjectsOfType<ParticleEffect>();
        foreach(ParticleEffect wave in tutorialwaves){
            Destroy(wave.transform.gameObject);
        }
    }
    /// <summary>
    /// Enables or disables the pause button and all six booster buttons by absolute scene path.
    /// </summary>
    void TutorialControlButtons(bool _switch){
        GameObject.Find("UI/Field/Portrait/StopButton/PauseButton").GetComponent<Button>().enabled = _switch;
        GameObject.Find("UI/Field/Portrait/BottomBar/BoosterPanel/BoosterGrid/MUBooster1").GetComponent<Button>().enabled = _switch;
        GameObject.Find("UI/Field/Portrait/BottomBar/BoosterPanel/BoosterGrid/MUBooster2").GetComponent<Button>().enabled = _switch;
        GameObject.Find("UI/Field/Portrait/BottomBar/BoosterPanel/BoosterGrid/MUBooster3").GetComponent<Button>().enabled = _switch;
        GameObject.Find("UI/Field/Portrait/BottomBar/BoosterPanel/BoosterGrid/MUBooster4").GetComponent<Button>().enabled = _switch;
        GameObject.Find("UI/Field/Portrait/BottomBar/BoosterPanel/BoosterGrid/MUBooster5").GetComponent<Button>().enabled = _switch;
        GameObject.Find("UI/Field/Portrait/BottomBar/BoosterPanel/BoosterGrid/MUBooster6").GetComponent<Button>().enabled = _switch;
    }
    /// <summary>
    /// Sequence: lock the board, point at the booster, wait for it to be used, enable one target
    /// slot, wait for the line effect, then unlock.
    /// </summary>
    IEnumerator StartEvent() {
        foreach(Transform slot in GameObject.Find("Slots").transform){
            if(slot.GetComponent<BoxCollider2D>()){
                slot.GetComponent<BoxCollider2D>().enabled = false;
            }
        }
        TutorialControlButtons(false);
        // Raised for the whole scripted part and lowered again just before the finish callback is
        // registered.
        SessionAssistant.main.m_IsTutorialed = true;
        yield return m_Tm.SeatFadeIn();
        m_IsNext = true;
        while(!m_IsNext){
            yield return null;
        }
        m_IsNext = false;
        m_Anim.SetTrigger("Next");
        m_Tm.SetMaskSeet("UI", 1);
        while(!m_IsNext){
            yield return null;
        }
        while(!m_IsNext){
            yield return null;
        }
        m_IsNext = false;
        m_Anim.SetTrigger("Next");
        m_Tm.SetMaskSeet("UI", -1);
        // The wave is kept in a local so it can be destroyed once the booster button has been
        // used.
        GameObject wave = ContentAssistant.main.GetItem("TutorialBigWave");
        wave.transform.position = GameObject.Find("UI/Field/Portrait/BottomBar/BoosterPanel/BoosterGrid/MUBooster2").transform.position;
        // Grants one salmon1 in the local profile so the booster has a charge to spend.
        ProfileAssistant.main.local_profile["salmon1"]++;
        yield return new WaitForSeconds(0.1f);
        // The button receives NextAction and rechecks its count, then the counter text is
        // refreshed so the added charge shows.
        BoosterButton bb = GameObject.Find("UI/Field/Portrait/BottomBar/BoosterPanel/BoosterGrid/MUBooster2").GetComponent<BoosterButton>();
        bb.TutorialActionSet(NextAction);
        bb.CheckBoosterCounter();
        ItemCounter ic = GameObject.Find("UI/Field/Portrait/BottomBar/BoosterPanel/BoosterGrid/MUBooster2/CounterBR/CounterMask>0/Text").GetComponent<ItemCounter>();
        ic.Refresh();
        // Only this booster's Button is re-enabled, because TutorialControlButtons(false) disabled
        // all of them.
        GameObject.Find("UI/Field/Portrait/BottomBar/BoosterPanel/BoosterGrid/MUBooster2").GetComponent<Button>().enabled = true;
        m_Text.text = AutoLocalization.SingletonScriptableObject<AutoLocalization.LocalizationData>.Entity.GetLocalizedText(AutoLocalization.LocalizedTextKey.PZ_TutorialLevel21_Mes2);
        while(!m_IsNext){
            yield return null;
        }
        Destroy(wave);
        // After the booster is used, Slot_3x6 alone becomes clickable and its pieces are
        // highlighted.
        SetBoxCollider2D("/Slots/Slot_3x6", true);
        yield return new WaitForSeconds(0.1f);
        // A BoosterHLine must exist after the 0.1 second wait; the last step ends when it calls
        // NextAction.
        FindObjectOfType<BoosterHLine>().TutorialActionSet(NextAction);
        m_IsNext = false;
        m_Text.text = AutoLocalization.SingletonScriptableObject<AutoLocalization.LocalizationData>.Entity.GetLocalizedText(AutoLocalization.LocalizedTextKey.PZ_TutorialLevel21_Mes3);
        m_Anim.SetTrigger("Next");
        m_Tm.SetMaskSeet("UI", 1);
        while(!m_IsNext){
            yield return null;
        }
        m_IsNext = false;
        m_Anim.SetTrigger("Next");
        // The target slot is locked and restyled before the fade-out.
        SetBoxCollider2D("/Slots/Slot_3x6", false);
        yield return StartCoroutine(m_Tm.SeatFadeOut());
        // Re-enables every slot collider that was locked at the start.
        foreach(Transform slot in GameObject.Find("Slots").transform){
            if(slot.GetComponent<BoxCollider2D>()){
                slot.GetComponent<BoxCollider2D>().enabled = true;
            }
        }
        TutorialControlButtons(true);
        SessionAssistant.main.m_IsTutorialed = false;
        FindObjectOfType<SessionAssistant>().TutorialFinishSet(TutorialComplate);
        yield return null;
    }
    /// <summary>
    /// Interface entry point; it waits for StartEvent to finish.
    /// </summary>
    public IEnumerator TutorialEvent(){
        yield return StartCoroutine(StartEvent());
        yield return null;
    }
    public int GetLevel(){
        return m_Level;
    }
}
