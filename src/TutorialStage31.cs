/*
 * Runs a scripted tutorial for one level as a coroutine. TutorialEvent starts StartEvent, which
 * locks the board and control buttons, fades in the sheet through TutorialManager, and advances
 * the Animator with "Next" triggers each time m_IsNext becomes true. NextAction is the only method
 * that sets the flag, and it is handed as a callback to a booster button and to BoosterVLine, so
 * the player's actions move the script forward. At the end it restores input and registers
 * TutorialComplate with SessionAssistant, which saves completion and destroys this object. Start
 * must run first because StartEvent relies on m_Tm and m_Anim.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TutorialStage31 : MonoBehaviour , TutorialEvent
{
	/// <summary>
	/// Replaced with localized messages as the script advances.
	/// </summary>
	[SerializeField]
	private Text m_Text;

	/// <summary>
	/// Appended to the tutorial key when completion is saved, and returned by GetLevel.
	/// </summary>
	[SerializeField]
	private int m_Level;

	[SerializeField]
	private Animator m_FingerAnim;

	private TutorialManager m_Tm;

	private Animator m_Anim;

	/// <summary>
	/// Handshake flag between callbacks and StartEvent: NextAction sets it, and StartEvent clears
	/// it before waiting for the next player action.
	/// </summary>
	private bool m_IsNext;

	// Use this for initialization
	void Start()
	{
		m_Tm= FindObjectOfType<TutorialManager>().GetComponent<TutorialManager>();	
		m_Anim = this.GetComponent<Animator>();

		// Renders this canvas through TutorialCamera at sorting order 10, half a unit from the
		// camera, so the tutorial draws over the board.
		this.GetComponent<Canvas>().worldCamera = GameObject.Find( "TutorialCamera" ).GetComponent<Camera>();
		this.GetComponent<Canvas>().sortingOrder = 10;
		this.GetComponent<Canvas>().planeDistance = 0.5f;

		m_IsNext = false;

		m_Tm.Initialize();
	}

	// Update is called once per frame
	void Update()
	{
	}
	/// <summary>
	/// Finds the named slot and takes its first child whose name contains "Bomb". Each "Chip" under
	/// that bomb moves to the given layer and order and gets a new TutorialWave at the bomb's
	/// position. The break stops after that first bomb even if it had no chips.
	/// </summary>
	private void ChangeSortingOrder( string _current , string _layer , int _order )
	{
		GameObject currentslot = GameObject.Find( _current );

		foreach( Transform t in currentslot.transform )
		{
			if( t.gameObject.name.Contains( "Bomb" ) )
			{
				foreach( Transform chip in t.transform )
				{
					if( chip.gameObject.name.Contains( "Chip" ) )
					{
						chip.GetComponent<SpriteRenderer>().sortingLayerName = _layer;
						chip.GetComponent<SpriteRenderer>().sortingOrder = _order;
		
						GameObject wave = ContentAssistant.main.GetItem( "TutorialWave" );
						wave.transform.position = t.transform.position;
						wave.transform.SetParent( t.transform );
					}
				}
				break;
			}
		}
	}
	/// <summary>
	/// Turns input on one slot on or off and swaps its pieces between tutorial highlighting and
	/// normal drawing. A true call highlights the pieces, and a false call restores them.
	/// </summary>
	private void SetBoxCollider2D( string _current , bool _flag )
	{
		GameObject current = GameObject.Find( _current );

		current.GetComponent<BoxCollider2D>().enabled = _flag;

		if( !_flag )
		{
			// リセット
			foreach( Transform t in current.transform )
			{
				// Reset only looks at direct children named "Chip": it puts them back on layer
				// "Chips" at order 3, stops their flashing, and destroys any TutorialWave child
				// under them.
				if( t.gameObject.name.Contains( "Chip" ) )
				{
					t.GetComponent<SpriteRenderer>().sortingLayerName = "Chips";
					t.GetComponent<SpriteRenderer>().sortingOrder =3;
					t.GetComponent<Chip>().StopFlash();
					foreach( Transform wave in t.transform )
					{
						if( wave.gameObject.name.Contains( "TutorialWave" ) )
						{
							Destroy( wave.gameObject );
						}
					}
				}
			}
		}
		else
		{
			// 置き換え爆弾(SlotChangeBombLineBooster)
			foreach( Transform t in current.transform )
			{
				// The break leaves only the inner loop, so every "Bomb" child gets its first chip
				// raised to "UI" and a wave.
				if( t.gameObject.name.Contains( "Bomb" ) )
				{
					foreach( Transform chip in t.transform )
					{
						if( chip.gameObject.name.Contains( "Chip" ) )
						{
							chip.GetComponent<SpriteRenderer>().sortingLayerName = "UI";
							chip.GetComponent<SpriteRenderer>().sortingOrder = 3;
	
							GameObject wave = ContentAssistant.main.GetItem( "TutorialWave" );
							wave.transform.position = chip.transform.position;
							wave.transform.SetParent( chip.transform );
							break;
						}
					}
				}
			}
			// 1ブロックサイズ爆弾(SlotChangeSimpleBooster)
			foreach( Transform t in current.transform )
			{
				// Only the first "Simple" child is raised, because of the break.
				if( t.gameObject.name.Contains( "Simple" ) )
				{
					t.GetComponent<SpriteRenderer>().sortingLayerName = "UI";
					t.GetComponent<SpriteRenderer>().sortingOrder = 3;
	
					GameObject wave = ContentAssistant.main.GetItem( "TutorialWave" );
					wave.transform.position = t.transform.position;
					wave.transform.SetParent( t.transform );
					break;
				}
			}
			// リンゴ
			foreach( Transform t in current.transform )
			{
				if( t.gameObject.name.Contains( "Apple" ) )
				{
					t.GetComponent<SpriteRenderer>().sortingLayerName = "UI";
					t.GetComponent<SpriteRenderer>().sortingOrder = 3;
	
					// The apple's own canvas is raised too, so its UI stays on the same layer as
					// its sprite.
					t.GetComponent<Apple>().m_Canvas.sortingLayerName = "UI";
					t.GetComponent<Apple>().m_Canvas.sortingOrder=3;
	
					break;
				}
			}
			// 挟めるサケ( Chipを点灯 )
			foreach( Transform t in current.transform )
			{
				// Every direct child that has a Chip component flashes, whatever its name.
				if( t.GetComponent<Chip>() != null )
				{
					
					t.GetComponent<Chip>().Flashing();
				}
			}
	
		}
	

	}
	
	public void NextAction()
	{
		m_IsNext = true;
	}
	public void TutorialComplate()
	{

		// The key is the tutorial key string followed by the level number; for example, "Tutorial"
		// and level 31 give "Tutorial31", stored as 1.
		PlayerPrefs.SetInt( TutorialAssistant.main.m_TutorialKey + m_Level , 1 );
		Debug.Log( TutorialAssistant.main.m_TutorialKey + m_Level + " Compleate" );

		Destroy( this.gameObject );
	}
	/// <summary>
	/// Destroys the GameObject of every ParticleEffect in the scene, not only the ones this class
	/// created.
	/// </summary>
	private void DestroyTutorialWave()
	{
		// リボン削除
		ParticleEffect[] pes = FindObjectsOfType<ParticleEffect>();
		
		foreach( ParticleEffect pe in pes )
		{
			Destroy( pe.transform.gameObject );
		}
	}
	/// <summary>
	/// Enables or disables only the Button components of the pause button and boosters 1 to 6, so
	/// the objects stay visible.
	/// </summary>
	private void TutorialControlButtons( bool _switch )
	{
		GameObject.Find( "UI/Field/Portrait/StopButton/PauseButton" ).GetComponent<Button>().enabled =_switch;
		GameObject.Find( "UI/Field/Portrait/BottomBar/BoosterPanel/BoosterGrid/MUBooster1" ).GetComponent<Button>().enabled =_switch;
		GameObject.Find( "UI/Field/Portrait/BottomBar/BoosterPanel/BoosterGrid/MUBooster2" ).GetComponent<Button>().enabled =_switch;
		GameObject.Find( "UI/Field/Portrait/BottomBar/BoosterPanel/BoosterGrid/MUBooster3" ).GetComponent<Button>().enabled =_switch;
		GameObject.Find( "UI/Field/Portrait/BottomBar/BoosterPanel/BoosterGrid/MUBooster4" ).GetComponent<Button>().enabled =_switch;
		GameObject.Find( "UI/Field/Portrait/BottomBar/BoosterPanel/BoosterGrid/MUBooster5" ).GetComponent<Button>().enabled =_switch;
		GameObject.Find( "UI/Field/Portrait/BottomBar/BoosterPanel/BoosterGrid/MUBooster6" ).GetComponent<Button>().enabled =_switch;
	}

	// ************************************
	// チュートリアルスタート
	// ************************************
	private IEnumerator StartEvent()
	{
		// Disabling every slot collider keeps board taps from reaching the game while text is
		// shown.
		foreach( Transform slot in GameObject.Find("Slots").transform )
		{
			if( slot.GetComponent<BoxCollider2D >()) slot.GetComponent<BoxCollider2D >().enabled =false;
		}

		TutorialControlButtons( false );

		SessionAssistant.main.m_IsTutorialed= true;

		yield return m_Tm.SeatFadeIn();
		
		// Because the flag is set just before the wait, the first step passes at once and the
		// first "Next" trigger fires right after the fade-in.
		m_IsNext = true;
		while( !m_IsNext )
		{
			yield return null;
		}
		m_IsNext =false;
		m_Anim.SetTrigger( "Next" );
		
		// 置き換えライン上UI変更
		m_Tm.SetMaskSeet( "UI" , 1 );

		// Waits for NextAction. Nothing clears the flag before the following loop, so that loop
		// falls through at once.
		while( !m_IsNext )
		{
			yield return null;
		}
		
		while( !m_IsNext )
		{
			yield return null;
		}

		m_IsNext = false;
		m_Anim.SetTrigger( "Next" );
		m_Tm.SetMaskSeet( "UI" , -1 );

		GameObject wave = ContentAssistant.main.GetItem( "TutorialBigWave" );
		wave.transform.position = GameObject.Find( "UI/Field/Portrait/BottomBar/BoosterPanel/BoosterGrid/MUBooster3" ).transform.position;
		
		// Grants one "salmon2" item so the booster has something to use. The counter is refreshed
		// below so the display matches.
		ProfileAssistant.main.local_profile[ "salmon2" ]++;
		yield return new WaitForSeconds( 0.1f );

		// 置き換えライン爆弾
		BoosterButton bb = GameObject.Find( "UI/Field/Portrait/BottomBar/BoosterPanel/BoosterGrid/MUBooster3" ).GetComponent<BoosterButton>();
		// Pressing booster 3 now calls NextAction; it is the only control re-enabled below.
		bb.TutorialActionSet( NextAction );
		
		// カウンター減ってるなおす
		bb .CheckBoosterCounter();

		ItemCounter ic = GameObject.Find( "UI/Field/Portrait/BottomBar/BoosterPanel/BoosterGrid/MUBooster3/CounterBR/CounterMask>0/Text" ).GetComponent<ItemCounter>();
		ic.Refresh();

		// 置き換えライン爆弾解放
		GameObject.Find( "UI/Field/Portrait/BottomBar/BoosterPanel/BoosterGrid/MUBooster3" ).GetComponent<Button>().enabled =true;

		m_Text.text= AutoLocalization.LocalizationData.Entity.GetLocalizedText( AutoLocalization.LocalizedTextKey.PZ_TutorialLevel31_Mes2 );

		// The flag was cleared at the previous step, so this waits until the booster is pressed.
		while( !m_IsNext )
		{
			yield return null;
		}

		Destroy( wave );
		
		// 挟めるサケのソートオーダー変更
		SetBoxCollider2D( "/Slots/Slot_3x6" , true );

		// ブースター初期化
		yield return new WaitForSeconds( 0.1f );
		// The 0.1 s wait comes first so a BoosterVLine object exists before FindObjectOfType looks
		// for it.
		FindObjectOfType<BoosterVLine>().TutorialActionSet( NextAction );

		// Clears the flag left true by the booster press; without this, the wait below would pass
		// at once.
		m_IsNext = false;

		m_Text.text= AutoLocalization.LocalizationData.Entity.GetLocalizedText( AutoLocalization.LocalizedTextKey.PZ_TutorialLevel31_Mes3 );

		m_Anim.SetTrigger( "Next" );



		// 置き換えライン上UI変更
		m_Tm.SetMaskSeet( "UI" , 1 );

		while( !m_IsNext )
		{
			yield return null;
		}

		m_IsNext = false;
		
		m_Anim.SetTrigger( "Next" );

		// 挟めるサケのソートオーダー変更
		SetBoxCollider2D( "/Slots/Slot_3x6" , false );

		// フェードアウト
		yield return StartCoroutine( m_Tm.SeatFadeOut() );


		foreach( Transform slot in GameObject.Find("Slots").transform )
		{
			if( slot.GetComponent<BoxCollider2D >()) slot.GetComponent<BoxCollider2D >().enabled =true;
		}

		TutorialControlButtons( true );
		
		SessionAssistant.main.m_IsTutorialed= false;

		// Completion is saved only when SessionAssistant invokes this callback, not when the
		// script ends.
		FindObjectOfType<SessionAssistant>().TutorialFinishSet( TutorialComplate );

		// for GS
		yield return null;
	}
	// ************************************
	// チュートリアルスタート
	// ************************************
	public IEnumerator TutorialEvent()
	{
		yield return StartCoroutine( StartEvent() );

		yield return null;
	}
	public int GetLevel()
	{
		return m_Level;
	}
}
