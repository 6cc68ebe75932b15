using UnityEngine;

/// <summary>
/// Holds the player's profile for the scene: read from the device on wake, a new one on a first launch.
/// </summary>
public class ProfileAssistant : MonoBehaviour
{
	public static ProfileAssistant main;

	public UserProfile local_profile;

	// Debug colour modes of the board (DebugPuzzleColorControl); not saved.
	public bool m_IsAnimColor;
	public bool m_IsPastelColor;

	void Awake()
	{
		main = this;
		local_profile = UserProfileUtils.ReadProfileFromDevice();
		if (local_profile == null)
		{
			local_profile = new UserProfile();
		}
	}

	public void SaveUserInventory()
	{
		UserProfileUtils.WriteProfileOnDevice(local_profile);
	}

	/// <summary>Back to a first launch's profile, saved.</summary>
	public void ClearData()
	{
		local_profile = new UserProfile();
		UserProfileUtils.WriteProfileOnDevice(local_profile);
	}
}
