using UnityEngine;

/// <summary>
/// Spends the game's own currencies, seeds and crowns, from the profile and saves it.
/// </summary>
public class BerryStoreAssistant : MonoBehaviour
{
	public static BerryStoreAssistant main;

	void Awake()
	{
		main = this;
	}

	public void PurchaseSeed(int count)
	{
		Spend("seed", count);
	}

	public void PurchaseCrown(int count)
	{
		Spend("crown", count);
	}

	/// <summary>Callers check the price first; too few leaves the profile as it is.</summary>
	void Spend(string item, int count)
	{
		UserProfile profile = ProfileAssistant.main.local_profile;
		if (profile[item] < count)
		{
			Debug.LogWarning("BerryStoreAssistant: not enough " + item);
			return;
		}
		profile[item] -= count;
		ProfileAssistant.main.SaveUserInventory();
		ItemCounter.RefreshAll();
	}
}
