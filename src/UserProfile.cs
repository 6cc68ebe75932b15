using System;
using System.Collections.Generic;

/// <summary>
/// The player's saved state: progress, items by key and the best score of each level.
/// A new profile is a first launch: level 1 open, nothing cleared.
/// </summary>
public class UserProfile
{
	public const int START_LIFE = 5;

	public int current_level = 1;
	public int clear_level = 0;
	public int unlock_stage = 0;
	public int flower = 0;
	public DateTime daily_raward = DateTime.MinValue;

	public Dictionary<string, int> inventory = new Dictionary<string, int>();
	public Dictionary<int, int> scores = new Dictionary<int, int>();

	public UserProfile()
	{
		inventory["life"] = START_LIFE;
	}

	/// <summary>An item never set counts as 0.</summary>
	public int this[string key]
	{
		get
		{
			int count;
			return inventory.TryGetValue(key, out count) ? count : 0;
		}
		set
		{
			inventory[key] = value;
		}
	}

	public int GetScore(int level)
	{
		int score;
		return scores.TryGetValue(level, out score) ? score : 0;
	}

	public void SetScore(int level, int score)
	{
		scores[level] = score;
	}
}
