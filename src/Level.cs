/*
 * Reads Resources/Levels/levels the first time all or cherry is used, and builds two lists indexed
 * by level number. Each "level N" or "cherry N" header passes the shared line index to Parse.
 * Parse reads that level's keyword lines and board rows and leaves the index on the last line it
 * read, so the outer loop resumes after that level. Play installs a clone of the chosen profile,
 * starts the session and shows the field page.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The levels of the map and the cherry levels, read from Resources/Levels/levels. all[n] is
/// level n (all[0] holds no level).
/// </summary>
public class Level
{
	static List<Level> s_All;
	static List<Level> s_Cherry;

	public int number;
	public LevelProfile profile;

	public static List<Level> all
	{
		get
		{
			if (s_All == null)
				Load();
			return s_All;
		}
	}

	public static List<Level> cherry
	{
		get
		{
			if (s_Cherry == null)
				Load();
			return s_Cherry;
		}
	}

	public int firstStarScore { get { return profile.firstStarScore; } }
	public int secondStarScore { get { return profile.secondStarScore; } }
	public int thirdStarScore { get { return profile.thirdStarScore; } }

	public static void LoadLevel(int number)
	{
		if (number < 1 || number >= all.Count)
		{
			Debug.LogError("No level " + number);
			return;
		}
		// A level needs at least one life; otherwise the out-of-lives page opens and nothing
		// starts.
		if (ProfileAssistant.main.local_profile["life"] <= 0)
		{
			UIAssistant.main.ShowPage("NotEnoughLifes");
			return;
		}
		Play(all[number]);
	}

	/// <summary>
	/// Cherry levels go round: past the last one comes the first again.
	/// </summary>
	public static void LoadCherry(int number)
	{
		// Index 0 is a placeholder, so count is the number of cherry slots. With count 3, number 5
		// gives (5-1)%3+1 = 2, and number 0 is raised to 1.
		int count = cherry.Count - 1;
		if (count < 1)
			return;
		SessionAssistant.main.isChallenge = false;
		Play(cherry[(Mathf.Max(number, 1) - 1) % count + 1]);
	}

	static void Play(Level level)
	{
		LevelProfile.main = level.profile.GetClone();
		SessionAssistant.main.StartSession();
		UIAssistant.main.ShowPage("Field");
	}

	static void Load()
	{
		// Slot 0 of each list is a placeholder, so the list index equals the level number.
		s_All = new List<Level> { new Level { profile = new LevelProfile() } };
		s_Cherry = new List<Level> { new Level { profile = new LevelProfile { cherry = true } } };
		TextAsset asset = Resources.Load<TextAsset>("Levels/levels");
		if (asset == null)
		{
			Debug.LogError("Levels/levels is missing");
			return;
		}
		string[] lines = asset.text.Replace("\r", "").Split('\n');
		for (int i = 0; i < lines.Length; i++)
		{
			string[] words = Words(lines[i]);
			if (words.Length < 2 || (words[0] != "level" && words[0] != "cherry"))
				continue;
			Level level = new Level { number = int.Parse(words[1]) };
			level.profile = Parse(lines, ref i, level.number, words[0] == "cherry");
			List<Level> list = words[0] == "cherry" ? s_Cherry : s_All;
			// Pads with nulls so that list[number] exists; a repeated number replaces the earlier
			// level.
			while (list.Count <= level.number)
				list.Add(null);
			list[level.number] = level;
		}
	}

	static string[] Words(string line)
	{
		// Everything from a '#' on is a comment; runs of spaces and tabs separate words.
		int hash = line.IndexOf('#');
		if (hash >= 0)
			line = line.Substring(0, hash);
		return line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
	}

	/// <summary>
	/// Reads the lines of one level, up to its board, whose rows come top row first.
	/// </summary>
	static LevelProfile Parse(string[] lines, ref int i, int number, bool isCherry)
	{
		LevelProfile p = new LevelProfile { level = number, cherry = isCherry };
		for (i++; i < lines.Length; i++)
		{
			string[] w = Words(lines[i]);
			if (w.Length == 0)
				continue;
			switch (w[0])
			{
			case "size":
				p.width = int.Parse(w[1]);
				p.height = int.Parse(w[2]);
				break;
			case "colors":
				p.colorCount = int.Parse(w[1]);
				break;
			case "moves":
				p.limitation = Limitation.Moves;
				p.moveCount = int.Parse(w[1]);
				break;
			case "time":
				p.limitation = Limitation.Time;
				p.duration = int.Parse(w[1]);
				break;
			case "target":
				p.target = (FieldTarget)Enum.Parse(typeof(FieldTarget), w[1]);
				for (int k = 2; k < w.Length && k - 2 < p.countOfEachTargetCount.Length; k++)
					p.countOfEachTargetCount[k - 2] = int.Parse(w[k]);
				break;
			case "calm":
				p.calmRefill = true;
				break;
			case "stars":
				p.firstStarScore = int.Parse(w[1]);
				p.secondStarScore = int.Parse(w[2]);
				p.thirdStarScore = int.Parse(w[3]);
				break;
			case "board":
				// size must come before board, since width and height set the size of the cell
				// array and the row loop.
				p.cells = new string[p.width * p.height];
				// The first board line is the top row (height-1), so row 0 ends up at the bottom;
				// cell (x,row) sits at row*width+x.
				for (int row = p.height - 1; row >= 0; row--)
				{
					string[] cells = Words(lines[++i]);
					for (int x = 0; x < p.width; x++)
					{
						p.cells[row * p.width + x] = cells[x];
						if (cells[x][0] == 'S')
							p.sugarCount++;
					}
				}
				return p;
			}
		}
		return p;
	}
}
