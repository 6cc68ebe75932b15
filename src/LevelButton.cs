/*
 * Map button for one level: it shows stars and the level number, locks when the profile's current
 * level is below this level, and marks the current level with a target object that is rechecked
 * each frame. Clicking loads the level unless a popup is open.
 */
using UnityEngine;

public class LevelButton : MonoBehaviour
{
	public int level;
	public ScoreStarFromMemory stars;

	public TextMesh level_number;
	public TextMesh level_backNumber;

	public SpriteRenderer background;
	public FieldTarget[] targets;
	public Sprite locked_sprite;
	public Sprite[] sprites;
	public MapLocation mapLocation;
	public Sprite[] m_maplevelsprites;

	public GameObject m_Plate;
	public GameObject m_TargetObject;
	[SerializeField]
	private GameObject m_spawnEffect;
	[SerializeField]
	private GameObject m_particle;

	Transform m_LookTarget;


	void Awake()
	{
	}


	void OnEnable()
	{

		stars.level = level;
		stars.Resresh();


		 if( IsLocked() )
			Lock();
		else Unlock();
	}



	void Update() {
		CheckTargetLevel();
	}

	public void Initialize()
	{

		stars.level = level;
		stars.Resresh();

		level_number.text = level.ToString();
		level_backNumber.text = level.ToString();

		CheckTargetLevel();
		Transform backTransform = transform.Find("BG");
		SpriteRenderer spriteRenderer = backTransform.GetComponent<SpriteRenderer>();
		SortingLayer.SortingLayerY(transform.position, spriteRenderer, 0);

		// The particle is spawned only on the current level's button.
		if (ProfileAssistant.main.local_profile.current_level == level)
		{
			Instantiate(m_particle, transform.position, transform.rotation);
		}

		 if( IsLocked() )
			Lock();
		else
			Unlock();

		ResetLevelButtonRotate();
	}



	void CheckTargetLevel(){
		if(level == ProfileAssistant.main.local_profile.current_level){
			m_TargetObject.SetActive(true);
		}else{
			m_TargetObject.SetActive(false);
		}

		// This check runs second, so a level equal to clear_level hides the target even if it is
		// also current.
		if (level == ProfileAssistant.main.local_profile.clear_level)
		{
			m_TargetObject.SetActive(false);
		}
	}

	public void ResetLevelButtonRotate(){
		// Copying the map camera's rotation keeps the button facing the camera.
		m_LookTarget = LevelMap.mapCamera.transform;
		transform.rotation = m_LookTarget.rotation;
	}

	public void AnimationCheck( )
	{
	}


	bool IsLocked()
	{
		// For example, with current level 5, level 6 is locked and level 5 is open.
		return ProfileAssistant.main.local_profile.current_level < level;
	}


	void Unlock(){

		stars.gameObject.SetActive(true);
	}
		

	int GetStageNumber()
	{
		int st = level;

		// Integer division happens before flooring: level 25 gives 24/10 = 2, and levels 91 to 100
		// give 9, which is clamped to 8.
		st = Mathf.FloorToInt((st-1)/10);

		if (st == 9) st = 8;
		if (st < 0) st = 0;
		return st;
	}



	void Lock()
	{
		stars.gameObject.SetActive(false);

	}


	public void OnMouseDown() {

		if( LevelMap.main.isPopup) {
			return;
		}

		MapLocation map_location = GetComponentInParent<MapLocation>();

		// The background is applied even when the level is locked.
		if( map_location ) {
			map_location.ApplyBackground();
		}


		if( !IsLocked() ) {
			SessionAssistant.main.isChallenge = false;
            Level.LoadLevel( level );
		}
	}
}
