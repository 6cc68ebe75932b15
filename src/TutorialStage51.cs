/*
 * Runs a scripted, step-by-step tutorial for one level that teaches the MUBooster5 booster button.
 * StartEvent locks the board slots, the pause button and all six booster buttons. At each step it
 * fires the Animator's "Next" trigger and waits on the m_IsNext flag, which NextAction raises when
 * the booster button or the BoosterColor object calls back. Between steps it changes the
 * TutorialManager mask, spawns highlight waves and lifts the Slot_3x6 pieces onto the UI layer
 * through SetBoxCollider2D. At the end it restores the controls and hands TutorialComplate to
 * SessionAssistant, which records completion in PlayerPrefs and destroys this object.
 */
using UnityEngine;
using System.Collections;
using AutoLocalization;

public class TutorialStage51 : MonoBehaviour, TutorialEvent {
	/// <summary>
	/// Message label; StartEvent swaps in the localized second and third messages at their steps.
	/// </summary>
	[SerializeField] private UnityEngine.UI.Text m_Text;
	/// <summary>
	/// Level number of this tutorial; GetLevel returns it and TutorialComplate builds the
	/// PlayerPrefs completion key from it.
	/// </summary>
	[SerializeField] private int m_Level;
	[SerializeField] private Animator m_FingerAnim;

	private TutorialManager m_Tm;
	private Animator m_Anim;
	/// <summary>
	/// Step gate: StartEvent clears it before each wait and NextAction sets it, so each wait loop
	/// ends at the first callback after the clear.
	/// </summary>
	private bool m_IsNext;

	/// <summary>
	/// Points this object's Canvas at the scene object named TutorialCamera and draws it at sorting
	/// order 10, half a unit in front of that camera, then initializes the TutorialManager.
	/// </summary>
	private void Start() {
		m_Tm = FindObjectOfType<TutorialManager>().GetComponent<TutorialManager>();
		m_Anim = GetComponent<Animator>();
		GetComponent<Canvas>().worldCamera = GameObject.Find("TutorialCamera").GetComponent<Camera>();
		GetComponent<Canvas>().sortingOrder = 10;
		GetComponent<Canvas>().planeDistance = 0.5f;
		m_IsNext = false;
		m_Tm.Initialize();
	}

	private void Update() {
	}

	/// <summary>
	/// For the first child of the object at path _current whose name contains Bomb, moves every
	/// Chip-named grandchild to the given layer and order and adds a TutorialWave placed at and
	/// parented to that Bomb child; the break skips later Bomb children.
	/// </summary>
	private void ChangeSortingOrder(string _current, string _layer, int _order) {
		GameObject current = GameObject.Find(_current);
		foreach(Transform child in current.transform) {
			if(child.gameObject.name.Contains("Bomb")) {
				foreach(Transform chip in child.transform) {
					if(chip.gameObject.name.Contains("Chip")) {
						chip.GetComponent<SpriteRenderer>().sortingLayerName = _layer;
						chip.GetComponent<SpriteRenderer>().sortingOrder = _order;
						GameObject wave = ContentAssistant.main.GetItem("TutorialWave");
						wave.transform.position = child.transform.position;
						wave.transform.SetParent(child.transform);
					}
				}
				break;
			}
		}
	}
	
	/// <summary>
	/// Sets the BoxCollider2D of the object at path _current and highlights its pieces to match.
	/// With true, each Bomb child's first Chip and the first Simple child go to the UI layer at
	/// order 3 and each gains a TutorialWave, the first Apple child's sprite and canvas also move
	/// to UI, and every child with a Chip component starts flashing.
	/// </summary>
	private void SetBoxCollider2D(string _current, bool _flag) {
		GameObject current = GameObject.Find(_current);
		current.GetComponent<BoxCollider2D>().enabled = _flag;
		
		// Disabling undoes the highlight: Chip-named children go back to the Chips layer, stop
		// flashing and lose TutorialWave children, and the method returns before any highlighting
		// code.
		if(!_flag) {
			foreach(Transform child in current.transform) {
				if(child.gameObject.name.Contains("Chip")) {
					child.GetComponent<SpriteRenderer>().sortingLayerName = "Chips";
					child.GetComponent<SpriteRenderer>().sortingOrder = 3;
					child.GetComponent<Chip>().StopFlash();
					foreach(Transform chip in child.transform) {
						if(chip.gameObject.name.Contains("TutorialWave")) {
							Destroy(chip.gameObject);
						}
					}
				}
			}
			return;
		}
		
		foreach(Transform child in current.transform) {
			if(child.gameObject.name.Contains("Bomb")) {
				foreach(Transform chip in child.transform) {
					if(chip.gameObject.name.Contains("Chip")) {
						chip.GetComponent<SpriteRenderer>().sortingLayerName = "UI";
						chip.GetComponent<SpriteRenderer>().sortingOrder = 3;
						GameObject wave = ContentAssistant.main.GetItem("TutorialWave");
						wave.transform.position = chip.transform.position;
						wave.transform.SetParent(chip.transform);
						break;
					}
				}
			}
		}
		
		foreach(Transform child in current.transform) {
			if(child.gameObject.name.Contains("Simple")) {
				child.GetComponent<SpriteRenderer>().sortingLayerName = "UI";
				child.GetComponent<SpriteRenderer>().sortingOrder = 3;
				GameObject wave = ContentAssistant.main.GetItem("TutorialWave");
				wave.transform.position = child.transform.position;
				wave.transform.SetParent(child.transform);
				break;
			}
		}
		
		foreach(Transform child in current.transform) {
			if(child.gameObject.name.Contains("Apple")) {
				child.GetComponent<SpriteRenderer>().sortingLayerName = "UI";
				child.GetComponent<SpriteRenderer>().sortingOrder = 3;
				child.GetComponent<Apple>().m_Canvas.sortingLayerName = "UI";
				child.GetComponent<Apple>().m_Canvas.sortingOrder = 3;
				break;
			}
		}
		
		foreach(Transform child in current.transform) {
			if(child.GetComponent<Chip>() != null) {
				child.GetComponent<Chip>().Flashing();
				continue;
			}
		}
	}
	
	/// <summary>
	/// Callback handed to BoosterButton and BoosterColor; it only raises the flag that StartEvent
	/// polls.
	/// </summary>
	public void NextAction() {
		m_IsNext = true;
	}
	
	/// <summary>
	/// Given to SessionAssistant at the end of StartEvent; stores 1 under a key built from the
	/// tutorial key and m_Level, then destroys this tutorial object.
	/// </summary>
	public void TutorialComplate() {
		PlayerPrefs.SetInt(TutorialAssistant.main.m_TutorialKey + m_Level, 1);
		Debug.Log(TutorialAssistant.main.m_TutorialKey + m_Level + " Compleate");
		Destroy(this.gameObject);
	}
	
	/// <summary>
	/// Destroys the GameObject of every ParticleEffect in the scene, not only those this class
	/// spawned.
	/// </summary>
	private void DestroyTutorialWave() {
		ParticleEffect[] waves = FindObjectsOfType<ParticleEffect>();
		foreach(ParticleEffect wave in waves) {
			Destroy(wave.transform.gameObject);
		}
	}
	
	/// <summary>
	/// Toggles the pause button and the six booster buttons together by their full scene paths.
	/// </summary>
	private void TutorialControlButtons(bool _switch) {
		GameObject.Find("UI/Field/Portrait/StopButton/PauseButton").GetComponent<UnityEngine.UI.Button>().enabled = _switch;
		GameObject.Find("UI/Field/Portrait/BottomBar/BoosterPanel/BoosterGrid/MUBooster1").GetComponent<UnityEngine.UI.Button>().enabled = _switch;
		GameObject.Find("UI/Field/Portrait/BottomBar/BoosterPanel/BoosterGrid/MUBooster2").GetComponent<UnityEngine.UI.Button>().enabled = _switch;
		GameObject.Find("UI/Field/Portrait/BottomBar/BoosterPanel/BoosterGrid/MUBooster3").GetComponent<UnityEngine.UI.Button>().enabled = _switch;
		GameObject.Find("UI/Field/Portrait/BottomBar/BoosterPanel/BoosterGrid/MUBooster4").GetComponent<UnityEngine.UI.Button>().enabled = _switch;
		GameObject.Find("UI/Field/Portrait/BottomBar/BoosterPanel/BoosterGrid/MUBooster5").GetComponent<UnityEngine.UI.Button>().enabled = _switch;
		GameObject.Find("UI/Field/Portrait/BottomBar/BoosterPanel/BoosterGrid/MUBooster6").GetComponent<UnityEngine.UI.Button>().enabled = _switch;
	}

	/// <summary>
	/// Main sequence; every wait loop depends on m_IsNext being false when it starts.
	/// </summary>
	private IEnumerator StartEvent() {
		foreach(Transform slot in GameObject.Find("Slots").transform) {
			if(slot.GetComponent<BoxCollider2D>()) {
				slot.GetComponent<BoxCollider2D>().enabled = false;
			}
		}
		TutorialControlButtons(false);
		SessionAssistant.main.m_IsTutorialed = true;

		// Setting the flag right after the fade lets the first wait pass at once, so this step
		// needs no input.
		yield return(m_Tm.SeatFadeIn());
		m_IsNext = true;
		while(!m_IsNext) {
			yield return null;
		}

		m_IsNext = false;
		// Each step fires the Animator's Next trigger; SetMaskSeet on the UI layer with 1 or -1
		// changes the TutorialManager mask before the wait.
		m_Anim.SetTrigger("Next");
		m_Tm.SetMaskSeet("UI", 1);
		while(!m_IsNext) {
			yield return null;
		}
		while(!m_IsNext) {
			yield return null;
		}

		m_IsNext = false;
		m_Anim.SetTrigger("Next");
		m_Tm.SetMaskSeet("UI", -1);

		// A big wave marks MUBooster5, and one is added to the profile entry salmon4 before the
		// button, after a 0.1 second pause, gets NextAction, rechecks its counter and has its
		// count text refreshed; only this booster is then re-enabled.
		GameObject wave = ContentAssistant.main.GetItem("TutorialBigWave");
		wave.transform.position = GameObject.Find("UI/Field/Portrait/BottomBar/BoosterPanel/BoosterGrid/MUBooster5").transform.position;
		ProfileAssistant.main.local_profile["salmon4"] += 1;
		yield return(new WaitForSeconds(0.1f));

		BoosterButton bb = GameObject.Find("UI/Field/Portrait/BottomBar/BoosterPanel/BoosterGrid/MUBooster5").GetComponent<BoosterButton>();
		bb.TutorialActionSet(NextAction);
		bb.CheckBoosterCounter();
		ItemCounter ic = GameObject.Find("UI/Field/Portrait/BottomBar/BoosterPanel/BoosterGrid/MUBooster5/CounterBR/CounterMask>0/Text").GetComponent<ItemCounter>();
		ic.Refresh();
		GameObject.Find("UI/Field/Portrait/BottomBar/BoosterPanel/BoosterGrid/MUBooster5").GetComponent<UnityEngine.UI.Button>().enabled = true;

		m_Text.text = LocalizationData.Entity.GetLocalizedText(LocalizedTextKey.PZ_TutorialLevel51_Mes2);
		while(!m_IsNext) {
			yield return null;
		}
		// Removes the big wave, then enables and highlights Slot_3x6; the 0.1 second pause comes
		// before the BoosterColor object is looked up and given NextAction.
		Destroy(wave);
		SetBoxCollider2D("/Slots/Slot_3x6", true);
		yield return(new WaitForSeconds(0.1f));
		FindObjectOfType<BoosterColor>().TutorialActionSet(NextAction);
		m_IsNext = false;
		m_Text.text = LocalizationData.Entity.GetLocalizedText(LocalizedTextKey.PZ_TutorialLevel51_Mes3);
		m_Anim.SetTrigger("Next");
		m_Tm.SetMaskSeet("UI", 1);
		while(!m_IsNext) {
			yield return null;
		}

		// Final step: lowers Slot_3x6, waits for the TutorialManager fade-out, re-enables every
		// slot collider and the buttons, clears the session's tutorial flag and registers
		// TutorialComplate with SessionAssistant.
		m_IsNext = false;
		m_Anim.SetTrigger("Next");
		SetBoxCollider2D("/Slots/Slot_3x6", false);
		yield return(StartCoroutine(m_Tm.SeatFadeOut()));
		foreach(Transform slot in GameObject.Find("Slots").transform) {
			if(slot.GetComponent<BoxCollider2D>()) {
				slot.GetComponent<BoxCollider2D>().enabled = true;
			}
		}
		TutorialControlButtons(true);
		SessionAssistant.main.m_IsTutorialed = false;
		FindObjectOfType<SessionAssistant>().TutorialFinishSet(TutorialComplate);
		yield return null;
	}

	/// <summary>
	/// TutorialEvent entry point; runs StartEvent as a child coroutine and resumes one frame after
	/// it ends.
	/// </summary>
	public IEnumerator TutorialEvent() {
		yield return(StartCoroutine(StartEvent()));
		yield return null;
	}
	
	public int GetLevel() {
		return m_Level;
	}
}
