/*
 * Reports the local profile's current level, cleared level and unlocked stage as one custom
 * analytics event, through a static instance that Awake sets.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

/// <summary>
/// Sends the player's progress to the analytics service.
/// </summary>
public class UserAnalyze : MonoBehaviour
{
	public static UserAnalyze main;

	void Awake()
	{
		main = this;
	}

	public void SendStageAnalytics()
	{
		UserProfile profile = ProfileAssistant.main.local_profile;
		// Reads the profile that ProfileAssistant.main holds at the time of the call.
		Analytics.CustomEvent("StageProgress", new Dictionary<string, object> {
			{ "current_level", profile.current_level },
			{ "clear_level", profile.clear_level },
			{ "unlock_stage", profile.unlock_stage },
		});
	}
}
