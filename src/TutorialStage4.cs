/*
 * Runs the scripted tutorial for one level as a coroutine, with the same helpers and the same
 * m_IsNext handshake as the other stage script. StartEvent locks slot input and buttons, then
 * highlights three slots and registers NextAction with SessionAssistant, so a board move advances
 * the script. It then triggers a finger-cursor animation and fades the sheet out and back in
 * between messages. At the end it restores input and registers TutorialComplate, which stores a
 * PlayerPrefs flag and destroys this object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TutorialStage4 : MonoBehaviour , TutorialEvent
{
	[SerializeField]
	private Text m_Text;

	[SerializeField]
	private int m_Level;

	/// <summary>
	/// Cursor animator; StartEvent waits until its object is active, then triggers "Up".
	/// </summary>
	[SerializeField]
	private Animator m_FingerAnim;

	private TutorialManager m_Tm;

	private Animator m_Anim;

	/// <summary>
	/// Set only by NextAction and cleared by StartEvent before each wait that needs a fresh player
	/// action.
	/// </summary>
	private bool m_IsNext;

	// Use this for initialization
	void Start()
	{
		m_Tm= FindObjectOfType<TutorialManager>().GetComponent<TutorialManager>();	
		m_Anim = this.GetComponent<Animator>();

		// Puts the canvas on TutorialCamera at order 10 and distance 0.5 so it draws above the
		// board.
		this.GetComponent<Canvas>().worldCamera = GameObject.Find( "TutorialCamera" ).GetComponent<Camera>();
		this.GetComponent<Canvas>().sortingOrder = 10;
		this.GetComponent<Canvas>().planeDistance = 0.5f;

		m_IsNext = false;

		// m_Tm must be found before Initialize and before StartEvent uses the fades.
		m_Tm.Initialize();
	}

	// Update is called once per frame
	void Update()
	{
	}
	/// <summary>
	/// Raises the chips of the first "Bomb" child of a slot and attaches a wave at the bomb; the
	/// outer break ends the search after that bomb.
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
	/// A true call enables the slot's collider and highlights its bombs, first "Simple" piece,
	/// first apple and flashing chips; a false call disables it and resets the chips to layer
	/// "Chips", order 3.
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
							// This break exits only the chip loop, so every bomb in the slot is
							// processed.
							break;
						}
					}
				}
			}
			// 1ブロックサイズ爆弾(SlotChangeSimpleBooster)
			foreach( Transform t in current.transform )
			{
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
	
					t.GetComponent<Apple>().m_Canvas.sortingLayerName = "UI";
					t.GetComponent<Apple>().m_Canvas.sortingOrder=3;
	
					break;
				}
			}
			// 挟めるサケ( Chipを点灯 )
			foreach( Transform t in current.transform )
			{
				// Each direct child with a Chip component flashes, regardless of its name.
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

		// PlayerPrefs key is the tutorial key with the level number appended, e.g. key "T" and
		// level 4 give "T4".
		PlayerPrefs.SetInt( TutorialAssistant.main.m_TutorialKey + m_Level , 1 );
		Debug.Log( TutorialAssistant.main.m_TutorialKey + m_Level + " Compleate" );

		Destroy( this.gameObject );
	}
	/// <summary>
	/// Removes every ParticleEffect object in the scene.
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
	/// Only the Button components are toggled, so the buttons stay on screen but ignore taps.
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
		foreach( Transform slot in GameObject.Find("Slots").transform )
		{
			if( slot.GetComponent<BoxCollider2D >()) slot.GetComponent<BoxCollider2D >().enabled =false;
		}

		TutorialControlButtons( false );

		yield return m_Tm.SeatFadeIn();
		
		// Setting the flag first makes the following wait pass immediately, so "Next" fires right
		// after the fade-in.
		m_IsNext = true;
		while( !m_IsNext )
		{
			yield return null;
		}
		m_IsNext =false;
		m_Anim.SetTrigger( "Next" );
		
		// メインエリア
		m_Tm.SetMaskSeet( "UI" , 2 );

		while( !m_IsNext )
		{
			yield return null;
		}

		// Reached with the flag still true, so it falls through at once.
		while( !m_IsNext )
		{
			yield return null;
		}

		m_IsNext = false;

		// リバーシブル使えるようにする
		SetBoxCollider2D( "/Slots/Slot_4x1" , true );
		SetBoxCollider2D( "/Slots/Slot_5x2" , true );
		SetBoxCollider2D( "/Slots/Slot_3x2" , true );

		// SessionAssistant calls NextAction back after the player's move, which releases the wait
		// below.
		FindObjectOfType<SessionAssistant>().TutorialActionSet(NextAction);

		m_Text.text=AutoLocalization.LocalizationData.Entity.GetLocalizedText( AutoLocalization.LocalizedTextKey.PZ_TutorialLevel4_Mes2 );

		m_Anim.SetTrigger( "Next" );

		// 指カーソルスイッチ
		while( !m_FingerAnim.gameObject.active )
		{
			yield return null;
		}
		m_FingerAnim.SetTrigger( "Up" );

		// メインエリア非表示
		m_Tm.SetMaskSeet( "UI" , 1 );

		while( !m_IsNext )
		{
			yield return null;
		}
		// The flag is left true here and cleared only after the fade cycle, so a callback during
		// the fades is discarded.
		m_Anim.SetTrigger( "Next" );

		m_Text.text=AutoLocalization.LocalizationData.Entity.GetLocalizedText( AutoLocalization.LocalizedTextKey.PZ_TutorialLevel4_Mes3 );

		// フェードアウト
		yield return StartCoroutine( m_Tm.SeatFadeOut() );

		yield return new WaitForSeconds( 0.5f );

		yield return StartCoroutine( m_Tm.SeatFadeIn() );

		// Clears the flag so the wait needs a fresh NextAction after the sheet fades back in.
		m_IsNext = false;
		while( !m_IsNext )
		{
			yield return null;
		}
		m_IsNext = false;

		m_Anim.SetTrigger( "Next" );
		

		// フェードアウト
		yield return StartCoroutine( m_Tm.SeatFadeOut() );


		// Restores every slot collider disabled at the start.
		foreach( Transform slot in GameObject.Find("Slots").transform )
		{
			if( slot.GetComponent<BoxCollider2D >()) slot.GetComponent<BoxCollider2D >().enabled =true;
		}

		TutorialControlButtons( true );

		// Completion is saved only when SessionAssistant later calls TutorialComplate.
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
