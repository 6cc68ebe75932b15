/*
 * Holds the map's particle systems behind a static instance and offers debug actions that edit the
 * local profile held by ProfileAssistant. Update polls keyboard shortcuts every frame, while the
 * other public methods are called from elsewhere, most of them writing the edited profile to the
 * device afterwards. Particles are found by casting a MapParticleType to an index into
 * mapParticles, so the array order must match the enum.
 */
using UnityEngine;
using UnityEngine.UI;
using AutoLocalization;

public class MapEffect : MonoBehaviour {
    /// <summary>
    /// Set in Awake to the latest instance to wake, so readers must run after that.
    /// </summary>
    public static MapEffect main;
	public ParticleSystem[] mapParticles;
	
    void Awake()
	{
        main = this;
	}


	void Update()
	{
		// The key checks inside these only act on the frame a key goes down.
		DebugPlayerStutas();
		DebugCheckCommand();
		DebugGetPlayerState();
	}

	public void DebugGetPlayerState()
	{

		// Acts only on the frame Right Shift goes down.
		if (!Input.GetKeyDown(KeyCode.RightShift)) return;
		Debug.Log(ProfileAssistant.main.local_profile.clear_level);
		Debug.Log(ProfileAssistant.main.local_profile.current_level);
		Debug.Log(LevelProfile.main.level);
	}

	public void ParticleInstance(MapParticleType _type, Vector3 _position, float _limit)
	{
		// Spawns a copy with the template's rotation and destroys it after _limit seconds, so the
		// template itself is never moved.
		GameObject gb = Instantiate(mapParticles[(int)_type].gameObject, _position, mapParticles[(int)_type].transform.rotation);
		Destroy(gb, _limit);
	}

	public void SetName(string _name)
	{
		UserAssistant.main.SetPlayerName(_name);
	}

	public void ParticlePlay(MapParticleType _type, Vector3 _position, int _emit)
	{
		// Moves the shared system itself, so the last call sets where it sits for every later
		// emit.
		mapParticles[(int)_type].transform.position = _position;
		mapParticles[(int)_type].Emit(_emit);
	}

	/// <summary>
	/// Debugs the sito add.
	/// </summary>
	public void DebugSitoAdd()
	{
		// Each of the six counters goes up by one before a single save.
		ProfileAssistant.main.local_profile["salmon0"]++;
		ProfileAssistant.main.local_profile["salmon1"]++;
		ProfileAssistant.main.local_profile["salmon2"]++;
		ProfileAssistant.main.local_profile["salmon3"]++;
		ProfileAssistant.main.local_profile["salmon4"]++;
		ProfileAssistant.main.local_profile["salmon5"]++;

		UserProfileUtils.WriteProfileOnDevice(ProfileAssistant.main.local_profile);
	}
	
	/// <summary>
	/// Debugs the name.
	/// </summary>
	public void DebugName()
	{
		UIAssistant.main.ShowPage("Name");
	}

	/// <summary>
	/// Debugs the ranking.
	/// </summary>
	public void DebugRanking()
	{
		// Without a stored player name the Name page is shown instead, so a name is asked for
		// before the ranking.
		if(UserAssistant.main.IsPlayerName())
			UIAssistant.main.ShowPage("Ranking");
		else
			UIAssistant.main.ShowPage("Name");
	}

	/// <summary>
	/// Debugs the add choco.
	/// </summary>
	public void DebugAddChoco()
	{
		ProfileAssistant.main.local_profile["life"]++;

		UserProfileUtils.WriteProfileOnDevice(ProfileAssistant.main.local_profile);
	}

	/// <summary>
	/// Debugs the unlock.
	/// </summary>
	public void DebugUnlock()
	{
		ProfileAssistant.main.local_profile.unlock_stage = 0;

		// current_level and clear_level end up equal, both at the number of entries in Level.all.
		ProfileAssistant.main.local_profile.current_level = Level.all.Count;
		ProfileAssistant.main.local_profile.clear_level = ProfileAssistant.main.local_profile.current_level;

		ProfileAssistant.main.local_profile.flower = 30;
		
		UserProfileUtils.WriteProfileOnDevice(ProfileAssistant.main.local_profile);
	}
    
    /// <summary>
    /// Debugs the check command.
    /// </summary>
    public void DebugCheckCommand()
    {
        // P logs the unlock stage; F raises salmon3 by one in memory only, since nothing here
        // writes the profile to the device.
        if(Input.GetKeyDown(KeyCode.P))
            Debug.Log("UnlockStage :" + ProfileAssistant.main.local_profile.unlock_stage);
		
		if(Input.GetKeyDown(KeyCode.F))
			ProfileAssistant.main.local_profile["salmon3"]++;
    }

	public void DebugPonMainasu()
	{
		// Only subtracts when at least 1000 seeds remain, so the count cannot go negative here:
		// 1500 becomes 500, while 999 is left unchanged.
		if(ProfileAssistant.main.local_profile["seed"] >= 1000) {
			ProfileAssistant.main.local_profile["seed"] -= 1000;
			UserProfileUtils.WriteProfileOnDevice(ProfileAssistant.main.local_profile);
		}
	}
	/// <summary>
	/// Debugs the pon.
	/// </summary>
	public void DebugPon()
	{
		ProfileAssistant.main.local_profile["seed"] += 100;
		
		UserProfileUtils.WriteProfileOnDevice(ProfileAssistant.main.local_profile);
	}
	public void DebugCrown()
	{
		ProfileAssistant.main.local_profile["crown"] += 100;
		
		UserProfileUtils.WriteProfileOnDevice(ProfileAssistant.main.local_profile);
	}
	/// <summary>
	/// Debugs the unlock all.
	/// </summary>
	public void DebugUnlockAll()
	{
		ProfileAssistant.main.local_profile.unlock_stage = 188;
		
		ProfileAssistant.main.local_profile.current_level = 1881;
		ProfileAssistant.main.local_profile.clear_level = 1880;
		
		ProfileAssistant.main.local_profile.flower = 1880;
		
		UserProfileUtils.WriteProfileOnDevice(ProfileAssistant.main.local_profile);
	}


	/// <summary>
	/// Debugs the next level.
	/// </summary>
	public void DebugNextLevel()
	{        
		// Both levels stop at the level that closes the current door,
		// doorlockLevels[unlock_stage], so repeated calls cannot pass it.
		if(ProfileAssistant.main.local_profile.current_level < DoorAssistant.main.doorlockLevels[ProfileAssistant.main.local_profile.unlock_stage])
		{
			ProfileAssistant.main.local_profile.current_level++;
		}
        
		if(ProfileAssistant.main.local_profile.clear_level < DoorAssistant.main.doorlockLevels[ProfileAssistant.main.local_profile.unlock_stage])
		{
			// Incremented first so the score goes to the newly cleared level: clear_level 5 under
			// a door at 10 becomes 6, and level 6 gets its third-star score plus one, along with
			// one more flower.
			ProfileAssistant.main.local_profile.clear_level++;
			ProfileAssistant.main.local_profile.SetScore(ProfileAssistant.main.local_profile.clear_level, Level.all[ProfileAssistant.main.local_profile.clear_level].thirdStarScore + 1);
			ProfileAssistant.main.local_profile.flower++;			
		}

		UserProfileUtils.WriteProfileOnDevice (ProfileAssistant.main.local_profile);
	}

	/// <summary>
	/// Debugs the next level with a low score.
	/// </summary>
	public void DebugNextLevelLow()
	{        
		if(ProfileAssistant.main.local_profile.current_level < DoorAssistant.main.doorlockLevels[ProfileAssistant.main.local_profile.unlock_stage])
		{
			ProfileAssistant.main.local_profile.current_level++;
		}
		
		if(ProfileAssistant.main.local_profile.clear_level < DoorAssistant.main.doorlockLevels[ProfileAssistant.main.local_profile.unlock_stage])
		{
			ProfileAssistant.main.local_profile.clear_level++;
			// Same stepping as DebugNextLevel, but the new level gets exactly its second-star
			// score.
			ProfileAssistant.main.local_profile.SetScore(ProfileAssistant.main.local_profile.clear_level, Level.all[ProfileAssistant.main.local_profile.clear_level].secondStarScore);
			ProfileAssistant.main.local_profile.flower++;			
		}
		
		UserProfileUtils.WriteProfileOnDevice (ProfileAssistant.main.local_profile);
	}

	/// <summary>
	/// Debugs the player stutas.
	/// </summary>
	public void DebugPlayerStutas()
	{
	}

	/// <summary>
	/// Debugs the day reset.
	/// </summary>
	public void DebugDayReset()
	{
		System.DateTime datetime = System.DateTime.Now;
		
		// Sets the reward time to one day ago, as DebugAnimeJapanReset does; this method does not
		// save the profile.
		datetime = datetime.AddDays(-1);
		ProfileAssistant.main.local_profile.daily_raward = datetime;
	}

	/// <summary>
	/// Debugs the add seed.
	/// </summary>
	public void DebugAddSeed()
	{
		ProfileAssistant.main.local_profile["seed"] += 1000;
		
		UserProfileUtils.WriteProfileOnDevice(ProfileAssistant.main.local_profile);
	}
	public void DebugAddCrown()
	{
		ProfileAssistant.main.local_profile["crown"] += 10;
		
		UserProfileUtils.WriteProfileOnDevice(ProfileAssistant.main.local_profile);
	}

	/// <summary>
	/// Debugs the item reset.
	/// </summary>
	public void DebugItemReset()
	{
		ProfileAssistant.main.local_profile["seed"] = 0;
		ProfileAssistant.main.local_profile["crown"] = 0;
		
		UserProfileUtils.WriteProfileOnDevice(ProfileAssistant.main.local_profile);
	}

	/// <summary>
	/// Debugs the anime japan reset.
	/// </summary>
	public void DebugAnimeJapanReset()
	{
		//プロファイルのクリア
		ProfileAssistant.main.ClearData();

		//デイリー報酬を発行できるようにする
		System.DateTime datetime = System.DateTime.Now;
		datetime = datetime.AddDays(-1);
		
		ProfileAssistant.main.local_profile.daily_raward = datetime;

		//シード３０００セット
		ProfileAssistant.main.local_profile["seed"] = 3000;
		ProfileAssistant.main.local_profile["crown"] = 20;
	
		// Stage 3 with current level 33 and clear level 32 leaves levels 1 to 32 cleared, the same
		// count as the flower value and the score loop below.
		ProfileAssistant.main.local_profile.unlock_stage = 3;
	
		ProfileAssistant.main.local_profile.current_level = 33;
		ProfileAssistant.main.local_profile.clear_level = 32;
		
		ProfileAssistant.main.local_profile.flower = 32;
		
		//レベルのクリア状況を入力
		for(int i = 1; i < ProfileAssistant.main.local_profile.current_level; i++)
		{
			// Gives levels 1 through 32 their third-star score plus one; index 0 is skipped.
			ProfileAssistant.main.local_profile.SetScore(i, Level.all[i].thirdStarScore + 1);
		}

		//チュートリアルのクリア状況を入力
		PlayerPrefs.SetInt (TutorialAssistant.main.m_TutorialKey + 1 , 1);
		// Each call stores 1 under m_TutorialKey combined with a tutorial number; only the listed
		// numbers are marked, the others keep their stored values.
		PlayerPrefs.SetInt (TutorialAssistant.main.m_TutorialKey + 2 , 1);
		
		PlayerPrefs.SetInt (TutorialAssistant.main.m_TutorialKey + 4 , 1);
		PlayerPrefs.SetInt (TutorialAssistant.main.m_TutorialKey + 5 , 1);

		PlayerPrefs.SetInt (TutorialAssistant.main.m_TutorialKey + 7 , 1);
		PlayerPrefs.SetInt (TutorialAssistant.main.m_TutorialKey + 8 , 1);
		
		PlayerPrefs.SetInt (TutorialAssistant.main.m_TutorialKey + 11 , 1);
		
		PlayerPrefs.SetInt (TutorialAssistant.main.m_TutorialKey + 13 , 1);
		
		PlayerPrefs.SetInt (TutorialAssistant.main.m_TutorialKey + 19 , 1);
		
		PlayerPrefs.SetInt (TutorialAssistant.main.m_TutorialKey + 21 , 1);
		
		PlayerPrefs.SetInt (TutorialAssistant.main.m_TutorialKey + 31 , 1);

		// One save at the end covers every profile change above; the PlayerPrefs entries are
		// stored apart from it.
		UserProfileUtils.WriteProfileOnDevice(ProfileAssistant.main.local_profile);
	}
}
