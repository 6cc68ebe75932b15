/*
 * Runs the scripted walkthrough for one level, driven by an animated tutorial canvas. Start caches
 * the TutorialManager and this object's Animator, attaches the canvas to the "TutorialCamera" and
 * initializes the manager. StartEvent then locks board and control input, steps the panel
 * animation with "Next" triggers, and between steps polls m_IsNext each frame. That flag is raised
 * by NextAction, which is handed as a callback to a booster button and to BoosterPickUp. At the
 * end, input is restored and TutorialComplate is registered with SessionAssistant, which saves the
 * level's done flag and destroys this object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using AutoLocalization;

public class TutorialStage41 : MonoBehaviour , TutorialEvent {

	[SerializeField]
	private Text m_Text;
	[SerializeField]
	private int m_Level;

	[SerializeField]
	private Animator m_FingerAnim;

	/// <summary>
	/// Set in Start and used by StartEvent, so StartEvent must not run before Start.
	/// </summary>
	private TutorialManager m_Tm;
	private Animator m_Anim;
	/// <summary>
	/// The shared step flag: NextAction raises it, and StartEvent lowers it each time it consumes a
	/// step.
	/// </summary>
	private bool m_IsNext;
	// Use this for initialization
	void Start () {

		m_Tm = FindObjectOfType<TutorialManager>().GetComponent<TutorialManager>();
		m_Anim = GetComponent<Animator>();

		// GameObject.Find returns null when no "TutorialCamera" exists, so this line would throw.
		// Order 10 and a plane distance of 0.5 keep the panel in front, close to that camera.
		GetComponent<Canvas>().worldCamera = GameObject.Find( "TutorialCamera" ).GetComponent<Camera>();
		GetComponent<Canvas>().sortingOrder = 10;

		GetComponent<Canvas>().planeDistance = 0.5f;

		m_IsNext = false;
		m_Tm.Initialize();

	}

	// Update is called once per frame
	void Update () {
	}

	//オブジェクトのソート
	void ChangeSortingOrder(string _current, string _layer, int _order)
	{
		GameObject current = GameObject.Find(_current);

		foreach( Transform child in current.transform)
		{
			if (child.gameObject.name.Contains("Bomb"))
			{
				foreach (Transform trans in child.transform)
				{
					if (trans.gameObject.name.Contains("Chip"))
					{
						trans.GetComponent< SpriteRenderer >().sortingLayerName = _layer;
						trans.GetComponent< SpriteRenderer >().sortingOrder = _order;

						GameObject wave=  ContentAssistant.main.GetItem("TutorialWave");
						wave.transform.position = child.transform.position;
						wave.transform.SetParent(child.transform);
					}

				}

				break;
			}
		}
	}

	//ボックスコライダーのオンオフ
	void SetBoxCollider2D( string _current,bool _flag)
	{
		// Opens or closes one slot, found by the path passed in, for player input. Opening lifts
		// chosen children onto the "UI" sorting layer, adds wave markers and starts chip flashing.
		// Closing puts direct "Chip" children back on "Chips" order 3, stops their flash and
		// removes their wave children.
		GameObject current = GameObject.Find(_current);

		current.GetComponent<BoxCollider2D>().enabled = _flag;

		if (_flag==false)
		{
			foreach (Transform child in current.transform)
			{
				if (child.gameObject.name.Contains("Chip"))
				{
					child.GetComponent< SpriteRenderer >().sortingLayerName = "Chips";
					child.GetComponent< SpriteRenderer >().sortingOrder = 3;
					child.GetComponent<Chip>().StopFlash();

					foreach (Transform trans in child.transform)
					{
						if (trans.gameObject.name.Contains("TutorialWave"))
						{
							GameObject.Destroy(trans.gameObject);
						}

					}
				}
			}
		}
		else
		{
			// Here the inner break stops after the first "Chip" under each Bomb, but the outer
			// loop goes on, so each Bomb child gets one highlighted chip.
			foreach (Transform child in current.transform)
			{
				if (child.gameObject.name.Contains("Bomb"))
				{
					foreach (Transform trans in child.transform)
					{
						if (trans.gameObject.name.Contains("Chip"))
						{
							trans.GetComponent< SpriteRenderer >().sortingLayerName = "UI";
							trans.GetComponent< SpriteRenderer >().sortingOrder = 3;

							GameObject wave=  ContentAssistant.main.GetItem("TutorialWave");
							wave.transform.position = trans.transform.position;
							wave.transform.SetParent(trans.transform);

							break;
						}

					}
				}
			}

			// Only the first child whose name contains "Simple" is lifted and marked, because of
			// the break.
			foreach (Transform child in current.transform)
			{
				if (child.gameObject.name.Contains("Simple"))
				{
					child.GetComponent< SpriteRenderer >().sortingLayerName = "UI";
					child.GetComponent< SpriteRenderer >().sortingOrder = 3;

					GameObject wave=  ContentAssistant.main.GetItem("TutorialWave");
					wave.transform.position = child.transform.position;
					wave.transform.SetParent(child.transform);

					break;
				}
			}

			foreach (Transform child in current.transform)
			{
				if (child.gameObject.name.Contains("Apple"))
				{
					child.GetComponent< SpriteRenderer >().sortingLayerName = "UI";
					child.GetComponent< SpriteRenderer >().sortingOrder = 3;

					// The Apple's own canvas is moved too, so whatever it draws stays at the same
					// depth as its sprite.
					child.GetComponent<Apple>().m_Canvas.sortingLayerName = "UI";
					child.GetComponent<Apple>().m_Canvas.sortingOrder = 3;
					break;
				}
			}

			// Flashing is started on every direct child that has a Chip component, whatever its
			// name.
			foreach (Transform child in current.transform)
			{
				if (child.GetComponent<Chip>() != null)
				{
					child.GetComponent<Chip>().Flashing();
					continue;
				}
			}
		}
	}

	//チュートリアルの進行
	public void NextAction()
	{
		m_IsNext = true;
	}

	//チュートリアル完了
	public void TutorialComplate()
	{
		// The key is TutorialAssistant.main.m_TutorialKey followed by the level number. For
		// m_Level 41 it is that key with "41" appended, stored as 1.
		PlayerPrefs.SetInt(TutorialAssistant.main.m_TutorialKey+m_Level,1);
		UnityEngine.Debug.Log(TutorialAssistant.main.m_TutorialKey+m_Level+" Compleate");
		GameObject.Destroy(this.gameObject);
	}

	//チュートリアルウェーブオブジェクトの破棄
	void DestroyTutorialWave()
	{
		ParticleEffect[] objs = FindObjectsOfType<ParticleEffect>();

		foreach (ParticleEffect obj in objs)
		{
			GameObject.Destroy(obj.transform.gameObject);
		}

	}

	void TutorialControlButtons( bool _switch )
	{
		// Each lookup is by full hierarchy path. A renamed or missing object makes Find return
		// null, and the line throws.
		GameObject.Find( "UI/Field/Portrait/StopButton/PauseButton" ).GetComponent<Button>().enabled = _switch;

		GameObject.Find( "UI/Field/Portrait/BottomBar/BoosterPanel/BoosterGrid/MUBooster1" ).GetComponent<Button>().enabled = _switch;
		GameObject.Find( "UI/Field/Portrait/BottomBar/BoosterPanel/BoosterGrid/MUBooster2" ).GetComponent<Button>().enabled = _switch;
		GameObject.Find( "UI/Field/Portrait/BottomBar/BoosterPanel/BoosterGrid/MUBooster3" ).GetComponent<Button>().enabled = _switch;
		GameObject.Find( "UI/Field/Portrait/BottomBar/BoosterPanel/BoosterGrid/MUBooster4" ).GetComponent<Button>().enabled = _switch;
		GameObject.Find( "UI/Field/Portrait/BottomBar/BoosterPanel/BoosterGrid/MUBooster5" ).GetComponent<Button>().enabled = _switch;
		GameObject.Find( "UI/Field/Portrait/BottomBar/BoosterPanel/BoosterGrid/MUBooster6" ).GetComponent<Button>().enabled = _switch;


	}

	IEnumerator StartEvent()
	{
		// Turns off every slot collider under "Slots" so the board ignores taps. Only slots
		// reopened through SetBoxCollider2D respond until the loop near the end turns them all
		// back on.
		foreach (Transform slot in GameObject.Find( "Slots" ).transform)
		{
			if (slot.GetComponent<BoxCollider2D>())
			{
				slot.GetComponent< BoxCollider2D >().enabled = false;
			}
		}

		TutorialControlButtons( false );

		// Kept true for the whole walkthrough and cleared just before the completion hook is
		// registered.
		SessionAssistant.main.m_IsTutorialed = true;


		yield return m_Tm.SeatFadeIn();

		m_IsNext = true;
		while (!m_IsNext) {
			yield return null;
		}
		m_IsNext = false;

		m_Anim.SetTrigger("Next");
		m_Tm.SetMaskSeet("UI",1);




		while (!m_IsNext)
		{
			yield return null;
		}

		while (!m_IsNext)
		{
			yield return null;
		}
		m_IsNext = false;

		m_Anim.SetTrigger("Next");
		m_Tm.SetMaskSeet("UI",-1);


		// The big wave is placed on booster 4 but not parented to it. It stays there until it is
		// destroyed after the player acts.
		GameObject wave=  ContentAssistant.main.GetItem("TutorialBigWave");
		wave.transform.position=GameObject.Find("UI/Field/Portrait/BottomBar/BoosterPanel/BoosterGrid/MUBooster4" ).transform.position;


		// The profile's "salmon3" entry is incremented before the button and counter below are
		// refreshed.
		ProfileAssistant.main.local_profile["salmon3"]++;


		yield return new WaitForSeconds( 0.1f );


		BoosterButton bb =GameObject.Find( "UI/Field/Portrait/BottomBar/BoosterPanel/BoosterGrid/MUBooster4" ).GetComponent< BoosterButton >();
		// Pressing this booster calls NextAction, which releases the wait below. m_IsNext was
		// lowered earlier, so that wait really blocks.
		bb.TutorialActionSet(NextAction);
		bb.CheckBoosterCounter();

		ItemCounter ic= GameObject.Find("UI/Field/Portrait/BottomBar/BoosterPanel/BoosterGrid/MUBooster4/CounterBR/CounterMask>0/Text").GetComponent< ItemCounter >();
		ic.Refresh();


		// TutorialControlButtons(false) disabled every booster, so booster 4 becomes the only
		// clickable control.
		GameObject.Find( "UI/Field/Portrait/BottomBar/BoosterPanel/BoosterGrid/MUBooster4" ).GetComponent<Button>().enabled = true;


		m_Text.text = LocalizationData.Entity.GetLocalizedText(LocalizedTextKey.PZ_TutorialLevel41_Mes2);


		while (!m_IsNext) {
			yield return null;
		}

		GameObject.Destroy(wave);


		SetBoxCollider2D("/Slots/Slot_3x6",true);

		yield return new WaitForSeconds(0.1f);

		// After the 0.1 s wait, FindObjectOfType looks up a BoosterPickUp. If none exists it
		// returns null and this line throws.
		FindObjectOfType<BoosterPickUp>().TutorialActionSet(NextAction);

		// Lowered after the hook is set, so the wait below needs a NextAction call from the
		// pick-up.
		m_IsNext = false;

		m_Text.text = LocalizationData.Entity.
										GetLocalizedText(LocalizedTextKey.PZ_TutorialLevel41_Mes2);

		m_Anim.SetTrigger("Next");
		m_Tm.SetMaskSeet("UI",1);

		while(!m_IsNext)
		{
			yield return null;
		}
		m_IsNext = false;

		m_Anim.SetTrigger("Next");

		// Closes the slot again, undoing its sorting, flashing and wave markers before the sheet
		// fades out.
		SetBoxCollider2D("/Slots/Slot_3x6",false);

		yield return StartCoroutine( m_Tm.SeatFadeOut() );

		foreach (Transform slot in GameObject.Find( "Slots" ).transform)
		{
			if (slot.GetComponent<BoxCollider2D>())
			{
				slot.GetComponent< BoxCollider2D >().enabled = true;
			}
		}

		TutorialControlButtons( true );
		 SessionAssistant.main.m_IsTutorialed = false ;
		// Completion is deferred: SessionAssistant holds TutorialComplate and decides when to call
		// it.
		FindObjectOfType<SessionAssistant>().TutorialFinishSet(TutorialComplate);

		yield return null;

	}

	/// <summary>
	/// Runs StartEvent as a nested coroutine on this component and finishes one frame after it.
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
