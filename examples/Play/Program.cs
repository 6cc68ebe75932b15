/*
 * Reads commands from standard input, one per line, and drives the host with them. It first prints
 * the data folders and the help line, registers the scenes and loads Start. Then, for each line
 * that is neither blank nor a # comment, it echoes the line, calls Host.Step and dispatches
 * through Command, which parses numbers through Numbers. Show lists the active pages and the
 * visible texts in sorted order. Typing quit or reaching the end of input ends the loop.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: loads the Start scene and runs frames, driven by typed lines (see Help).
/// </summary>
public static class Program
{
	/// <summary>
	/// Host.Step is called with this count before every accepted line, including quit.
	/// </summary>
	const int FRAMES_BEFORE_COMMAND = 3;

	const string HELP = "commands: wait SECONDS | click PATH | tap X Y | drag X1 Y1 X2 Y2 | key NAME | type TEXT | pause | show | quit";

	public static void Main()
	{
		Console.OutputEncoding = Encoding.UTF8;
		Console.WriteLine("PlayerPrefs folder (UNITY_DATA): " + Host.DataPath);
		// Directory.Exists is false for a null or empty path, so an unset folder prints both "(not
		// set)" and the missing note; startup continues either way.
		string backend = NCMB.NCMBSettings.DataPath;
		Console.WriteLine("Backend folder (NCMB_DATA): " + (string.IsNullOrEmpty(backend) ? "(not set)" : backend)
			+ (Directory.Exists(backend) ? "" : " - missing, so the backend is unreachable"));
		Console.WriteLine(HELP);

		Scenes.RegisterAll();
		Host.LoadScene("Start");

		string line;
		// ReadLine gives null at the end of input, which ends the program like quit.
		while ((line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			// Skipped lines step no frames, so a script can hold # comments freely.
			if (line.Length == 0 || line.StartsWith("#"))
			{
				continue;
			}
			Console.WriteLine("> " + line);
			Host.Step(FRAMES_BEFORE_COMMAND);
			try
			{
				if (!Command(line))
				{
					break;
				}
			}
			catch (InvalidOperationException e)
			{
				Console.WriteLine(e.Message);
			}
		}
	}

	static bool Command(string line)
	{
		// The name is the text up to the first space; rest keeps the remainder whole for paths and
		// text, while args drops empty pieces, so "drag 1 2  3 4" gives four numbers.
		int space = line.IndexOf(' ');
		string name = space < 0 ? line : line.Substring(0, space);
		string rest = space < 0 ? "" : line.Substring(space + 1).Trim();
		string[] args = rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		float[] numbers;

		switch (name)
		{
		case "quit":
			return false;
		case "wait":
			if (Numbers(args, 1, out numbers))
			{
				Host.Run(numbers[0]);
			}
			break;
		case "click":
			GameObject target = Host.Find(rest);
			if (target == null)
			{
				Console.WriteLine("not found: " + rest);
			}
			else if (!Host.Click(target))
			{
				Console.WriteLine("nothing took the click: " + rest);
			}
			break;
		case "tap":
			if (Numbers(args, 2, out numbers))
			{
				Host.Tap(new Vector2(numbers[0], numbers[1]));
			}
			break;
		case "drag":
			if (Numbers(args, 4, out numbers))
			{
				Host.Drag(new Vector2(numbers[0], numbers[1]), new Vector2(numbers[2], numbers[3]));
			}
			break;
		case "key":
			KeyCode key;
			// The match ignores case, so "space" and "Space" both parse; a numeric string also
			// parses to that enum value.
			if (Enum.TryParse(rest, true, out key))
			{
				Host.Key(key);
			}
			else
			{
				Console.WriteLine("unknown key: " + rest);
			}
			break;
		case "type":
			// Only stores the text on the host; no frames run here.
			Host.TypedText = rest;
			break;
		case "pause":
			Host.Pause(true);
			Host.Pause(false);
			break;
		case "show":
			Show();
			break;
		default:
			Console.WriteLine(HELP);
			break;
		}
		return true;
	}

	static bool Numbers(string[] args, int count, out float[] numbers)
	{
		// The array is always allocated so the out value is set even on failure; the count must
		// match exactly, so "tap 1" prints "expected 2 number(s)".
		numbers = new float[count];
		if (args.Length != count)
		{
			Console.WriteLine("expected " + count + " number(s)");
			return false;
		}
		for (int i = 0; i < count; i++)
		{
			// Invariant culture makes "1.5" parse on any system locale, while "1,5" is rejected.
			if (!float.TryParse(args[i], NumberStyles.Float, CultureInfo.InvariantCulture, out numbers[i]))
			{
				Console.WriteLine("not a number: " + args[i]);
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// The pages shown (the active CPanels, else the active roots of a scene without pages) and every
	/// text on screen with its path.
	/// </summary>
	static void Show()
	{
		List<string> pages = new List<string>();
		foreach (CPanel panel in UnityEngine.Object.FindObjectsOfType<CPanel>())
		{
			pages.Add(PathOf(panel.transform));
		}
		// FindObjectsOfType returns only active objects, so with no active CPanel the active root
		// objects are listed instead.
		if (pages.Count == 0)
		{
			foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
			{
				if (t.parent == null)
				{
					pages.Add(t.name);
				}
			}
		}
		pages.Sort(StringComparer.Ordinal);
		Console.WriteLine("pages: " + string.Join(", ", pages));

		List<string> texts = new List<string>();
		foreach (Text t in UnityEngine.Object.FindObjectsOfType<Text>())
		{
			if (t.enabled && t.gameObject.activeInHierarchy && !string.IsNullOrEmpty(t.text))
			{
				// Newlines become " / " so each text stays on one output line.
				texts.Add(PathOf(t.transform) + ": " + t.text.Replace("\n", " / "));
			}
		}
		foreach (TextMesh t in UnityEngine.Object.FindObjectsOfType<TextMesh>())
		{
			if (t.gameObject.activeInHierarchy && !string.IsNullOrEmpty(t.text))
			{
				texts.Add(PathOf(t.transform) + ": " + t.text.Replace("\n", " / "));
			}
		}
		texts.Sort(StringComparer.Ordinal);
		foreach (string text in texts)
		{
			Console.WriteLine("  " + text);
		}
	}

	/// <summary>
	/// Walks up the parents, so a leaf under A/B yields "A/B/Leaf".
	/// </summary>
	static string PathOf(Transform t)
	{
		string path = t.name;
		for (Transform p = t.parent; p != null; p = p.parent)
		{
			path = p.name + "/" + path;
		}
		return path;
	}
}
