/*
 * Saves the profile to PlayerPrefs as text and rebuilds it from that text. Writing builds one
 * "name=value" line for each progress field, inventory item and level score, stores the text under
 * one key and saves PlayerPrefs at once. Reading splits the text on '\n' and '=' and sets each
 * field by its name. Numbers and the date use the invariant culture, so the text reads back the
 * same whatever the device's locale.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

/// <summary>
/// Keeps the profile on the device as one PlayerPrefs string of "name=value" lines:
/// the progress fields, then "item.KEY" for each item and "score.LEVEL" for each score.
/// </summary>
public static class UserProfileUtils
{
	const string PROFILE_KEY = "USER_PROFILE";

	public static void WriteProfileOnDevice(UserProfile profile)
	{
		StringBuilder text = new StringBuilder();
		text.Append("current_level=").Append(profile.current_level).Append('\n');
		text.Append("clear_level=").Append(profile.clear_level).Append('\n');
		text.Append("unlock_stage=").Append(profile.unlock_stage).Append('\n');
		text.Append("flower=").Append(profile.flower).Append('\n');
		// The "o" round-trip format keeps the date's ticks and Kind, and the reader restores them
		// with RoundtripKind.
		text.Append("daily_raward=").Append(profile.daily_raward.ToString("o", CultureInfo.InvariantCulture)).Append('\n');
		foreach (KeyValuePair<string, int> item in profile.inventory)
		{
			text.Append("item.").Append(item.Key).Append('=').Append(item.Value).Append('\n');
		}
		foreach (KeyValuePair<int, int> score in profile.scores)
		{
			text.Append("score.").Append(score.Key).Append('=').Append(score.Value).Append('\n');
		}
		PlayerPrefs.SetString(PROFILE_KEY, text.ToString());
		PlayerPrefs.Save();
	}

	/// <summary>The saved profile, or null when none was saved (a first launch).</summary>
	public static UserProfile ReadProfileFromDevice()
	{
		if (!PlayerPrefs.HasKey(PROFILE_KEY))
		{
			return null;
		}

		UserProfile profile = new UserProfile();
		// Drops the starting lives that the constructor adds, so the inventory holds only the
		// items found in the saved text.
		profile.inventory.Clear();
		foreach (string line in PlayerPrefs.GetString(PROFILE_KEY).Split('\n'))
		{
			int split = line.IndexOf('=');
			// Skips lines with no '=' or an empty name, such as the empty piece after the final
			// '\n'.
			if (split <= 0)
			{
				continue;
			}
			string name = line.Substring(0, split);
			string value = line.Substring(split + 1);

			if (name.StartsWith("item."))
			{
				// Cuts off the "item." prefix, so "item.crown=3" sets item "crown" to 3.
				profile[name.Substring(5)] = int.Parse(value, CultureInfo.InvariantCulture);
			}
			else if (name.StartsWith("score."))
			{
				profile.SetScore(int.Parse(name.Substring(6), CultureInfo.InvariantCulture), int.Parse(value, CultureInfo.InvariantCulture));
			}
			else if (name == "daily_raward")
			{
				profile.daily_raward = DateTime.Parse(value, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
			}
			else
			{
				int number = int.Parse(value, CultureInfo.InvariantCulture);
				// Names it does not know are ignored.
				switch (name)
				{
					case "current_level": profile.current_level = number; break;
					case "clear_level": profile.clear_level = number; break;
					case "unlock_stage": profile.unlock_stage = number; break;
					case "flower": profile.flower = number; break;
				}
			}
		}
		return profile;
	}
}
