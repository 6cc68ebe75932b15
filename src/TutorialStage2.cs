/*
 * Runs a scripted, step-by-step tutorial over the puzzle board as a coroutine. Start caches the
 * TutorialManager and this object's Animator, points the Canvas at the camera named
 * TutorialCamera, and calls Initialize on the manager. TutorialEvent runs StartEvent. StartEvent
 * first locks every slot collider and the pause and booster buttons. It then alternates between
 * highlighting chosen pieces and polling m_IsNext. NextAction is handed to SessionAssistant to set
 * that flag, so each wait ends when the session reports the expected move. At the end, controls
 * are unlocked and TutorialComplate is registered as the session's finish callback.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TutorialStage2 : MonoBehaviour, TutorialEvent{
    /// <summary>
    /// Message label; StartEvent replaces its text with a localized string at each step.
    /// </summary>
    [SerializeField]
    private Text m_Text;
    /// <summary>
    /// Level number of this tutorial; it is appended to the tutorial key for the PlayerPrefs
    /// completion flag and returned by GetLevel.
    /// </summary>
    [SerializeField]
    private int m_Level;
    /// <summary>
    /// Pointer animation; StartEvent waits until its GameObject is active before firing the Left or
    /// Down trigger.
    /// </summary>
    [SerializeField]
    private Animator m_FingerAnim;
    private TutorialManager m_Tm;
    /// <summary>
    /// Animator on this object; each Next trigger advances the tutorial's own animation by one
    /// state.
    /// </summary>
    private Animator m_Anim;
    /// <summary>
    /// Handshake flag shared by StartEvent and NextAction. StartEvent clears it before a step and
    /// polls it once per frame, and NextAction sets it.
    /// </summary>
    private bool m_IsNext;
    void Start(){
        m_Tm = FindObjectOfType<TutorialManager>().GetComponent<TutorialManager>();
        m_Anim = GetComponent<Animator>();
        // The Canvas draws through the camera named TutorialCamera with sorting order 10 and plane
        // distance 0.5, so a GameObject with that name and a Camera must exist when Start runs.
        GetComponent<Canvas>().worldCamera = GameObject.Find("TutorialCamera").GetComponent<Camera>();
        GetComponent<Canvas>().sortingOrder = 10;
        GetComponent<Canvas>().planeDistance = 0.5f;
        m_IsNext = false;
        m_Tm.Initialize();
    }
    void Update(){
    }
    /// <summary>
    /// Finds the first child of the slot whose name contains Bomb. Each Chip-named child inside it
    /// is moved to the given sorting layer and order, and a TutorialWave item is parented at the
    /// Bomb's position for each one. The path passed in must resolve, because GameObject.Find
    /// returns null otherwise.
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
                // Only the first Bomb child is handled; later Bomb children keep their sorting.
                break;
            }
        }
    }
    /// <summary>
    /// Works like ChangeSortingOrder, but it targets the first direct child whose name contains
    /// Chip and stops after it. The wave is parented to that chip, so destroying the chip also
    /// removes the wave.
    /// </summary>
    void ChangeSortingChipOrder(string _current, string _layer, int _order){
        GameObject slot = GameObject.Find(_current);
        foreach(Transform trans  in slot.transform){
            if(trans.gameObject.name.Contains("Chip")){
                trans.GetComponent<SpriteRenderer>().sortingLayerName = _layer;
                trans.GetComponent<SpriteRenderer>().sortingOrder = _order;
                GameObject _wave = ContentAssistant.main.GetItem("TutorialWave");
                _wave.transform.position = trans.transform.position;
                _wave.transform.SetParent(trans.transform);
                Debug.Log("ChangeChips");
                break;
            }
        }
    }
    /// <summary>
    /// Turns a slot's collider on or off and restyles its contents to match. Disabling returns
    /// every Chip-named child to layer Chips, order 3, stops its flashing and destroys its
    /// TutorialWave children. Enabling raises, to layer UI order 3, the first Chip inside each Bomb
    /// child, the first Simple child and the first Apple child. It adds waves to the Bomb chips and
    /// the Simple child, then starts flashing on every child that has a Chip component.
    /// </summary>
    void SetBoxCollider2D(string _current, bool _flag){
        GameObject slot = GameObject.Find(_current);
        slot.GetComponent<BoxCollider2D>().enabled = _flag;
        if(!_flag){
            foreach(Transform trans  in slot.transform){
                if(trans.gameObject.name.Contains("Chip")){
                    trans.GetComponent<SpriteRenderer>().sortingLayerName = "Chips";
                    trans.GetComponent<SpriteRenderer>().sortingOrder = 3;
                    // Every Chip-named child must carry a Chip component here.
                    trans.GetComponent<Chip>().StopFlash();
                    foreach(Transform itr in trans.transform){
                        if(itr.gameObject.name.Contains("TutorialWave")){
                            // Destroy is deferred to the end of the frame, so removing waves here
                            // does not disturb the loop over trans.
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
                    // Apple pieces also carry their own Canvas, which is raised with the sprite so
                    // both sort together.
                    trans.GetComponent<Apple>().m_Canvas.sortingLayerName = "UI";
                    trans.GetComponent<Apple>().m_Canvas.sortingOrder = 3;
                    break;
                }
            }
            // Flashing applies to every child with a Chip component, including children not
            // matched by name above.
            foreach(Transform trans in slot.transform){
                if(trans.GetComponent<Chip>() != null){
                    trans.GetComponent<Chip>().Flashing();
                    continue;
                }
            }
        }
            
    }
    /// <summary>
    /// Callback handed to SessionAssistant.TutorialActionSet. It only sets the flag; StartEvent
    /// decides when to clear it again.
    /// </summary>
    public void NextAction () {
        m_IsNext = true;
    }
    /// <summary>
    /// Stores 1 in PlayerPrefs under the tutorial key with m_Level appended, then destroys this
    /// tutorial object. For example, a key K and level 2 give K2.
    /// </summary>
    public void TutorialComplate () {
        PlayerPrefs.SetInt(TutorialAssistant.main.m_TutorialKey + m_Level, 1);
        Debug.Log(TutorialAssistant.main.m_TutorialKey + m_Level + " Compleate");
        Destroy(gameObject);
    }
    /// <summary>
    /// Destroys the GameObject of every ParticleEffect in the scene, not only those under the slots
    /// that were highlighted.
    /// </summary>
    void DestroyTutorialWave(){
        ParticleEffect[] tutorialwaves = FindObjectsOfType<ParticleEffect>();
        foreach(ParticleEffect wave in tutorialwaves){
            Destroy(wave.transform.gameObject);
        }
    }
    /// <summary>
    /// Switches the pause button and the six booster buttons by absolute scene path. Only
    /// Button.enabled changes, so the buttons stay visible while locked.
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
    /// Each step follows the same pattern: clear m_IsNext, raise the pieces to be shown, enable
    /// exactly one slot collider, hand NextAction to the session, update the message, and then poll
    /// until the flag is set.
    /// </summary>
    IEnumerator StartEvent() {
        // All slot colliders are disabled first, so only slots re-enabled through SetBoxCollider2D
        // can take input during the tutorial.
        foreach(Transform slot in GameObject.Find("Slots").transform){
            if(slot.GetComponent<BoxCollider2D>()){
                slot.GetComponent<BoxCollider2D>().enabled = false;
            }
        }
        TutorialControlButtons(false);
        yield return m_Tm.SeatFadeIn();
        m_IsNext = true;
        while(!m_IsNext){
            yield return null;
        }
        m_IsNext = false;
        m_Anim.SetTrigger("Next");
        m_Tm.SetMaskSeet("UI", 2);
        while(!m_IsNext){
            yield return null;
        }
        while(!m_IsNext){
            yield return null;
        }
        m_IsNext = false;
        // First move: chips in three slots are raised to UI order 2 and given waves, then only
        // Slot_5x4 is made clickable.
        ChangeSortingChipOrder("/Slots/Slot_4x5", "UI", 2);
        ChangeSortingChipOrder("/Slots/Slot_4x3", "UI", 2);
        ChangeSortingChipOrder("/Slots/Slot_4x2", "UI", 2);
        SetBoxCollider2D("/Slots/Slot_5x4", true);
        // The step ends when SessionAssistant invokes NextAction.
        FindObjectOfType<SessionAssistant>().TutorialActionSet(NextAction);
        m_Text.text = AutoLocalization.SingletonScriptableObject<AutoLocalization.LocalizationData>.Entity.GetLocalizedText(AutoLocalization.LocalizedTextKey.PZ_TutorialLevel2_Mes2);
        m_Anim.SetTrigger("Next");
        while(!m_FingerAnim.gameObject.active){
            yield return null;
        }
        m_FingerAnim.SetTrigger("Left");
        m_Tm.SetMaskSeet("UI", 1);
        while(!m_IsNext){
            yield return null;
        }
        m_Anim.SetTrigger("Next");
        m_Text.text = AutoLocalization.SingletonScriptableObject<AutoLocalization.LocalizationData>.Entity.GetLocalizedText(AutoLocalization.LocalizedTextKey.PZ_TutorialLevel2_Mes3);
        // Each StartCoroutine call is awaited, so fade out, the half-second pause and fade in run
        // one after another.
        yield return StartCoroutine(m_Tm.SeatFadeOut());
        yield return new WaitForSeconds(0.5f);
        yield return StartCoroutine(m_Tm.SeatFadeIn());
        // Slot_5x4 is locked and restored before the Bomb in Slot_4x2 is raised and marked.
        SetBoxCollider2D("/Slots/Slot_5x4", false);
        m_IsNext = false;
        DestroyTutorialWave();
        ChangeSortingOrder("/Slots/Slot_4x2", "UI", 2);
        while(!m_IsNext){
            yield return null;
        }
        m_IsNext = false;
        m_Anim.SetTrigger("Next");
        // Returns the Bomb's chip to layer Chips order 3, matching the order SetBoxCollider2D
        // restores.
        ChangeSortingOrder("/Slots/Slot_4x2", "Chips", 3);
        DestroyTutorialWave();
        // Resets the slots used in the first move: colliders off, chips back on the Chips layer,
        // flashing stopped.
        SetBoxCollider2D("/Slots/Slot_4x5", false);
        SetBoxCollider2D("/Slots/Slot_4x4", false);
        SetBoxCollider2D("/Slots/Slot_4x3", false);
        SetBoxCollider2D("/Slots/Slot_4x2", false);
        ChangeSortingChipOrder("/Slots/Slot_0x3", "UI", 2);
        ChangeSortingChipOrder("/Slots/Slot_1x2", "UI", 2);
        ChangeSortingChipOrder("/Slots/Slot_1x1", "UI", 2);
        ChangeSortingChipOrder("/Slots/Slot_2x3", "UI", 2);
        // Only Slot_1x4 accepts input for the second move.
        SetBoxCollider2D("/Slots/Slot_1x4", true);
        FindObjectOfType<SessionAssistant>().TutorialActionSet(NextAction);
        while(!m_FingerAnim.gameObject.active){
            yield return null;
        }
        m_FingerAnim.SetTrigger("Down");
        m_Text.text = AutoLocalization.SingletonScriptableObject<AutoLocalization.LocalizationData>.Entity.GetLocalizedText(AutoLocalization.LocalizedTextKey.PZ_TutorialLevel2_Mes4);
        while(!m_IsNext){
            yield return null;
        }
        SetBoxCollider2D("/Slots/Slot_1x4", false);
        m_Anim.SetTrigger("Next");
        m_Text.text = AutoLocalization.SingletonScriptableObject<AutoLocalization.LocalizationData>.Entity.GetLocalizedText(AutoLocalization.LocalizedTextKey.PZ_TutorialLevel2_Mes5);
        yield return StartCoroutine(m_Tm.SeatFadeOut());
        yield return new WaitForSeconds(0.5f);
        yield return StartCoroutine(m_Tm.SeatFadeIn());
        m_IsNext = false;
        DestroyTutorialWave();
        ChangeSortingOrder("/Slots/Slot_1x1", "UI", 2);
        while(!m_IsNext){
            yield return null;
        }
        m_IsNext = false;
        // Undoes the raise done on Slot_1x1 before the next message is shown.
        ChangeSortingOrder("/Slots/Slot_1x1", "Chips", 3);
        DestroyTutorialWave();
        m_Text.text = AutoLocalization.SingletonScriptableObject<AutoLocalization.LocalizationData>.Entity.GetLocalizedText(AutoLocalization.LocalizedTextKey.PZ_TutorialLevel2_Mes6);
        while(!m_IsNext){
            yield return null;
        }
        DestroyTutorialWave();
        m_IsNext = false;
        // Third move: chips in Slot_2x1 and Slot_3x1 are raised and only Slot_4x2 is enabled.
        ChangeSortingChipOrder("/Slots/Slot_2x1", "UI", 2);
        ChangeSortingChipOrder("/Slots/Slot_3x1", "UI", 2);
        SetBoxCollider2D("/Slots/Slot_4x2", true);
        FindObjectOfType<SessionAssistant>().TutorialActionSet(NextAction);
        m_Anim.SetTrigger("Next");
        m_Text.text = AutoLocalization.SingletonScriptableObject<AutoLocalization.LocalizationData>.Entity.GetLocalizedText(AutoLocalization.LocalizedTextKey.PZ_TutorialLevel2_Mes7);
        while(!m_FingerAnim.gameObject.active){
            yield return null;
        }
        m_FingerAnim.SetTrigger("Down");
        while(!m_IsNext){
            yield return null;
        }
        m_Anim.SetTrigger("Next");
        m_Text.text = AutoLocalization.SingletonScriptableObject<AutoLocalization.LocalizationData>.Entity.GetLocalizedText(AutoLocalization.LocalizedTextKey.PZ_TutorialLevel2_Mes8);
        yield return StartCoroutine(m_Tm.SeatFadeOut());
        yield return new WaitForSeconds(0.5f);
        yield return StartCoroutine(m_Tm.SeatFadeIn());
        m_IsNext = false;
        while(!m_IsNext){
            yield return null;
        }
        m_IsNext = false;
        m_Anim.SetTrigger("Next");
        yield return StartCoroutine(m_Tm.SeatFadeOut());
        // Re-enables every slot collider and the buttons, undoing the lock taken at the start.
        foreach(Transform slot in GameObject.Find("Slots").transform){
            if(slot.GetComponent<BoxCollider2D>()){
                slot.GetComponent<BoxCollider2D>().enabled = true;
            }
        }
        TutorialControlButtons(true);
        // The completion flag is saved only when the session calls this finish callback, not when
        // the script ends.
        FindObjectOfType<SessionAssistant>().TutorialFinishSet(TutorialComplate);
        yield return null;
    }
    /// <summary>
    /// Interface entry point; it ends only after StartEvent has finished.
    /// </summary>
    public IEnumerator TutorialEvent(){
        yield return StartCoroutine(StartEvent());
        yield return null;
    }
    public int GetLevel(){
        return m_Level;
    }
}
