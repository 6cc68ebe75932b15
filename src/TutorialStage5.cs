/*
 * Runs a level's walkthrough in which the player is let play on three board slots. Start wires the
 * canvas to the "TutorialCamera" and initializes the TutorialManager. StartEvent locks all slots
 * and controls, advances the panel animation with "Next" triggers, and waits on m_IsNext, which
 * NextAction raises. That callback is registered with SessionAssistant. After the player's move,
 * the sheet fades out and back in, the slots are closed, one more step is awaited, then input is
 * restored. Last, TutorialComplate is handed to SessionAssistant to store the level's completion
 * and destroy this object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using AutoLocalization;

public class TutorialStage5 : MonoBehaviour , TutorialEvent {

	[SerializeField]
	private Text m_Text;
	[SerializeField]
	private int m_Level;
	[SerializeField]
	private Animator m_FingerAnim;
	/// <summary>
	/// Assigned in Start. StartEvent relies on it, so it has to run after Start.
	/// </summary>
	private TutorialManager m_Tm;
	private Animator m_Anim;
	/// <summary>
	/// The step flag that StartEvent polls once per frame. Only NextAction raises it, and
	/// StartEvent lowers it after each step it consumes.
	/// </summary>
	private bool m_IsNext;
	// Use this for initialization
	void Start () {

		m_Tm = FindObjectOfType<TutorialManager>().GetComponent<TutorialManager>();
		m_Anim = GetComponent<Animator>();

		// If no object named "TutorialCamera" exists, Find returns null and Start throws. Sorting
		// order 10 and plane distance 0.5 draw the panel close in front of that camera.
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
		// With _flag true, the slot's collider is enabled, chosen children move to the "UI" layer
		// with wave markers, and every Chip child flashes. With false, direct "Chip" children
		// return to "Chips" order 3, stop flashing and lose their "TutorialWave" children.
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

					child.GetComponent<Apple>().m_Canvas.sortingLayerName = "UI";
					child.GetComponent<Apple>().m_Canvas.sortingOrder = 3;
					break;
				}
			}

			// Flashing reaches every direct child carrying a Chip component, not only the ones
			// lifted above.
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
		// Stores 1 under TutorialAssistant.main.m_TutorialKey plus the level number. For m_Level 5
		// that is the key followed by "5".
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
		// Disables each slot collider under "Slots", blocking board input until the three slots
		// below are reopened and the final loop re-enables all of them.
		foreach (Transform slot in GameObject.Find( "Slots" ).transform)
		{
			if (slot.GetComponent<BoxCollider2D>())
			{
				slot.GetComponent< BoxCollider2D >().enabled = false;
			}
		}

		TutorialControlButtons( false );


		yield return m_Tm.SeatFadeIn();

		m_IsNext = true;
		while (!m_IsNext) {
			yield return null;
		}
		m_IsNext = false;

		m_Anim.SetTrigger("Next");
		m_Tm.SetMaskSeet("UI",2);

		while (!m_IsNext)
		{
			yield return null;
		}

		while (!m_IsNext)
		{
			yield return null;
		}
		m_IsNext = false;


		// Opens the three slots for play. They stay open through the player's move and the fade
		// cycle, and close after the sheet fades back in.
		SetBoxCollider2D("/Slots/Slot_4x4",true);
		SetBoxCollider2D("/Slots/Slot_3x3",true);
		SetBoxCollider2D("/Slots/Slot_2x4",true);

		// From here a SessionAssistant event calls NextAction, which releases the waits on
		// m_IsNext below.
		FindObjectOfType<SessionAssistant>().TutorialActionSet(NextAction);

		m_Text.text = LocalizationData.Entity.GetLocalizedText(LocalizedTextKey.PZ_TutorialLevel5_Mes2);

		m_Anim.SetTrigger("Next");

		// Polls each frame until the finger object is active, so the "Up" trigger goes to an
		// active animator.
		while (!m_FingerAnim.gameObject.active)
		{
			yield return null;
		}
		m_FingerAnim.SetTrigger("Up");
		m_Tm.SetMaskSeet("UI",1);


		while (!m_IsNext)
		{
			yield return null;
		}

		m_Anim.SetTrigger("Next");

		m_Text.text = LocalizationData.Entity.GetLocalizedText(LocalizedTextKey.PZ_TutorialLevel5_Mes3);



		// Fade out, a 0.5 s pause, then fade in again. Each step completes before the next one
		// starts.
		yield return StartCoroutine( m_Tm.SeatFadeOut() );

		yield return new WaitForSeconds(0.5f);

		yield return StartCoroutine( m_Tm.SeatFadeIn() );
		SetBoxCollider2D("/Slots/Slot_4x4",false);
		SetBoxCollider2D("/Slots/Slot_3x3",false);
		SetBoxCollider2D("/Slots/Slot_2x4",false);

		// m_IsNext is still raised from the previous step, so it is lowered here to make the next
		// wait block until NextAction fires again.
		m_IsNext = false;

		while (!m_IsNext)
		{
			yield return null;
		}

		m_IsNext = false;

		m_Anim.SetTrigger("Next");

		yield return StartCoroutine( m_Tm.SeatFadeOut() );

		// Re-enables every slot collider, including slots that were never opened during the
		// walkthrough.
		foreach (Transform slot in GameObject.Find( "Slots" ).transform)
		{
			if (slot.GetComponent<BoxCollider2D>())
			{
				slot.GetComponent< BoxCollider2D >().enabled = true;
			}
		}

		TutorialControlButtons( true );
		// TutorialComplate is not called here. SessionAssistant keeps it as a callback, and it
		// saves the flag and destroys this object when invoked.
		FindObjectOfType<SessionAssistant>().TutorialFinishSet(TutorialComplate);



		yield return null;

	}

	/// <summary>
	/// Starts StartEvent on this component, waits for it to finish, then yields one more frame.
	/// </summary>
	public IEnumerator TutorialEvent()
	{
		yield return StartCoroutine(StartEvent());
		yield return null;
	}
	/// <summary>
	/// Returns the serialized level number, which also forms the suffix of the completion key.
	/// </summary>
	public int GetLevel()
	{
		return m_Level;
	}


}
