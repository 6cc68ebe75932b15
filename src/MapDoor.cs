/*
 * Drives one door on the level map for doorlevel. Each frame it compares doorlevel with the
 * profile's current and clear levels to pick the box animation, whether it can be tapped and
 * whether the target marker shows. A tap while the door is current opens the Door page and gives
 * DoorAssistant a flower path and a diamond path. Both lead to OpenStage, which advances
 * current_level and unlock_stage, saves the profile and shows UnLockEvent or NoMoreStage.
 * Otherwise the paths jump to the Flower or CrownShop pages.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections;
using System.Collections.Generic;

public class MapDoor : MonoBehaviour {

	public static Sprite m_topSprite;
	public static Sprite m_underSprite;
	public int doorlevel;
	public int unlockdiamond;

	[SerializeField] SpriteRenderer m_doorsprite;
	[SerializeField] SpriteRenderer m_doorsprite_under;
	[SerializeField] Sprite[] m_doorTopSprites;
	[SerializeField] Sprite[] m_doorUnderSprites;

	Animator m_anim;
	DoorAssistant m_doorAssistant;
	bool m_isTouch;

    public GameObject m_TargetObject;

    public GameObject mapCamera;
    public MapLocation localMap;

	void Start () {


		m_anim = gameObject.GetComponent<Animator>();

		int stageDoorNumber = DoorAssistant.main.GetCurrentDoorNumber ();
		m_doorAssistant = DoorAssistant.main;

		int unlock = ProfileAssistant.main.local_profile.unlock_stage;
		string nextLocation = "MapLocation" + (unlock + 2);

		gameObject.name = "MapDoor" + stageDoorNumber;

        // The under sprite is sorted from a point one unit higher than the door.
        SortingLayer.SortingLayerY(transform.position, m_doorsprite, 0);
        SortingLayer.SortingLayerY(transform.position + Vector3.up, m_doorsprite_under, 0);

        CheckDoor ();
		SetDoorSprites ();

		transform.rotation = Quaternion.identity;

        CheckTargetLevel();

	}

    void CheckTargetLevel()
    {
        // The marker appears only when clear_level equals current_level, and then only on the door
        // whose level matches it.
        if (ProfileAssistant.main.local_profile.clear_level != ProfileAssistant.main.local_profile.current_level)
        {
            m_TargetObject.SetActive(false);
            return;
        }

        if (doorlevel == ProfileAssistant.main.local_profile.clear_level)
        {
            m_TargetObject.SetActive(true);
        }
        else
        {
            m_TargetObject.SetActive(false);
        }
    }

    void SetDoorSprites()
	{
		m_doorsprite.sprite = m_doorTopSprites [GetStageNumber ()];
		m_doorsprite_under.sprite = m_doorUnderSprites [GetStageNumber ()];
	}

	/// <summary>
	/// Two-digit levels map to their tens digit: 29 gives 2, 10 gives 1, and 9 stays 9. The result
	/// indexes both sprite arrays.
	/// </summary>
	int GetStageNumber()
	{
		int _level = doorlevel;
		if (_level >= 10) {
			_level = _level / 10;
		}
		return _level;
	}

	void CheckDoor()
	{
		if (doorlevel == ProfileAssistant.main.local_profile.current_level) {
			m_isTouch = true;
		} else {
			m_isTouch = false;
		}
	}

	public void OpenDoorWindow(){
		if (ProfileAssistant.main.local_profile.current_level != doorlevel) {
			return;
		}

		UIAssistant.main.ShowPage("Door");

		m_doorAssistant.Reset ();

		// The flower path is offered only when CheckFlower passes, and the diamond path only when
		// the crowns cover unlockdiamond.
		if (CheckFlower()) {
			m_doorAssistant.SetFlower (new UnityAction (OpenStage));
			m_doorAssistant.SetFlower (new UnityAction (CallPreviousPage));
			m_doorAssistant.SetFlower (new UnityAction (DoorAssistant.main.Reset));
			Debug.Log ("Flower: SendOpenStage");
		}
		else {
			m_doorAssistant.SetFlower (new UnityAction (CallFlowerUi));
			Debug.Log ("Flower: CallFlower");
		}

		if (CheckDiamond()) {
            m_doorAssistant.SetDiamond (new UnityAction (PurchaseDiamond));
			m_doorAssistant.SetDiamond (new UnityAction (OpenStage));
			m_doorAssistant.SetDiamond (new UnityAction (CallPreviousPage));
			m_doorAssistant.SetDiamond (new UnityAction (DoorAssistant.main.Reset));
			Debug.Log ("Diamond: SendOpenStage");
		}
		else {
			m_doorAssistant.SetDiamond (new UnityAction (CallDiamond));
			Debug.Log ("Diamond: CallDiamond");
		}
	}

    void PurchaseDiamond()
    {
        // Uses the same remaining-stage test as OpenStage, so crowns are spent only when a stage
        // will actually open.
        if (DoorAssistant.main.doorlockLevels.Length > ProfileAssistant.main.local_profile.unlock_stage + 1)
        {
            BerryStoreAssistant.main.PurchaseCrown(unlockdiamond);
        }
    }

	void CallFlowerUi(){
		UIAssistant.main.ShowPage ("Flower");
	}

	void CallPreviousPage(){
	}

	void CallDiamond(){
		UIAssistant.main.ShowPage ("CrownShop");
	}

	bool CheckDiamond(){
		int crown = ProfileAssistant.main.local_profile ["crown"];
		if (crown >= unlockdiamond) {
			return true;
		}
		return false;
	}

	//10ステージ全てで星3スコアを超えているか
	bool CheckFlower(){
		int nowLevel = doorlevel;
		int level = doorlevel - 9;

		for(int i = level; i <= nowLevel; i++)
		{
            if (Level.all[i].thirdStarScore < ProfileAssistant.main.local_profile.GetScore(i))
            {
                continue;
            }
			return false;
		}

		return true;
	}

	void OpenStage(){

		// A door already passed does nothing.
		if (ProfileAssistant.main.local_profile.current_level > doorlevel) {
			return;
		}

		// With 5 door-lock levels, an unlock_stage of 3 opens (5 > 4), while 4 shows NoMoreStage.
		if (DoorAssistant.main.doorlockLevels.Length > ProfileAssistant.main.local_profile.unlock_stage + 1) {
			ProfileAssistant.main.local_profile.current_level = doorlevel + 1;
			ProfileAssistant.main.local_profile.unlock_stage = ProfileAssistant.main.local_profile.unlock_stage + 1;

            LevelMap.main.SetMapMoveClamp();

            UserProfileUtils.WriteProfileOnDevice (ProfileAssistant.main.local_profile);
			// These static fields are shared by every MapDoor and hold the sprites of the door
			// just opened.
			m_topSprite = m_doorTopSprites [GetStageNumber ()];
			m_underSprite = m_doorUnderSprites [GetStageNumber ()];

            UIAssistant.main.ShowPage("UnLockEvent");
            m_TargetObject.SetActive(false);
        } else {
			UIAssistant.main.ShowPage ("NoMoreStage");
		}
		UserProfileUtils.WriteProfileOnDevice (ProfileAssistant.main.local_profile);
    }
	void Update() {
		// The L key resets the profile to unlock stage 0 and levels 9 and saves it. The P key logs
		// clear_level.
		if (Input.GetKeyDown(KeyCode.L)){
			ProfileAssistant.main.local_profile.unlock_stage = 0;
			ProfileAssistant.main.local_profile.current_level = 9;
			ProfileAssistant.main.local_profile.clear_level = 9;
			UserProfileUtils.WriteProfileOnDevice (ProfileAssistant.main.local_profile);
		}

		if (Input.GetKeyDown(KeyCode.P)) {
			Debug.Log (ProfileAssistant.main.local_profile.clear_level);
		}

		Anim ();
		CheckDoor ();
        CheckTargetLevel();

    }
		
	void Anim(){

		// Opened is tested first, because doors below the current level are finished while the
		// current one is waiting to open.
		if (IsOpened ()) {
			m_anim.Play ("TreasureOpen");
		} else if (IsOpen ()) {
			m_anim.Play ("TreasureBoxAction");
		} else {
			m_anim.Play ("TreasureBoxWait");
		}
	}

	bool IsOpen(){
		return (doorlevel == ProfileAssistant.main.local_profile.current_level);
	}

	bool IsOpened(){
		return (doorlevel < ProfileAssistant.main.local_profile.current_level);
	}

	//【デバッグ専用】
	public void DebugUnlock()
	{
		ProfileAssistant.main.local_profile.unlock_stage = 0;
		ProfileAssistant.main.local_profile.current_level = 9;
		ProfileAssistant.main.local_profile.clear_level = 9;
		UserProfileUtils.WriteProfileOnDevice (ProfileAssistant.main.local_profile);
	}


	public void OnMouseDown(){

		// m_isTouch is refreshed every frame by CheckDoor, so only the current door responds.
		if (!m_isTouch) {
			return;
		}

		OpenDoorWindow ();
	}


    IEnumerator UnlockMapEvent(GameObject _object, Vector3 _target)
    {
        LevelMap.main.isMoveStop = true;
        _object.GetComponent<Camera>().orthographicSize = 8;
        // Each frame moves 20% of the remaining distance. A 10-unit gap drops below 0.01 after
        // about 31 frames, then the camera snaps to the target. isMoveStop blocks map movement
        // until the button coroutine finishes.
        while (Vector3.Distance(_object.transform.position, _target) >= 0.01f )
        {
            _object.transform.position = Vector3.Lerp(_object.transform.position, _target,0.2f);
            yield return null;
        }
        _object.transform.position = _target;
        localMap.CheckButtonAnimation();
        yield return StartCoroutine(LevelMap.main.ShowNextLocation(localMap, true).EventCreateButtons());
        MapEffect.main.ParticleInstance(MapParticleType.UnlockEffect, transform.position, 1);
        CheckDoor();
        UIAssistant.main.ShowPage("UnLockEvent");
        LevelMap.main.isMoveStop = false;
    }
}
