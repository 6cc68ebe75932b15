// Stand-in for the Unity engine: UnityEngine.PlayerPrefs (kept in PlayerPrefs.json under Host.DataPath, written on every change).
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	/// <summary>
	/// Unity's PlayerPrefs also offers DeleteKey and DeleteAll, which this class lacks.
	/// </summary>
	public static class PlayerPrefs
	{
		sealed class Store
		{
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
		}

		static Store s_Store;
		static string s_LoadedFrom;

		static string FilePath { get { return Path.Combine(Host.DataPath, "PlayerPrefs.json"); } }

		static Store Values
		{
			get
			{
				if (s_Store == null || s_LoadedFrom != Host.DataPath) Load();
				return s_Store;
			}
		}

		internal static void Load()
		{
			s_LoadedFrom = Host.DataPath;
			s_Store = null;
			string path = FilePath;
			if (File.Exists(path))
			{
				try { s_Store = JsonSerializer.Deserialize<Store>(File.ReadAllText(path)); }
				catch (JsonException e) { Debug.LogWarning("PlayerPrefs: unreadable " + path + ": " + e.Message); }
			}
			if (s_Store == null) s_Store = new Store();
		}

		public static void Save()
		{
			Directory.CreateDirectory(Host.DataPath);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Values, new JsonSerializerOptions { WriteIndented = true }));
		}

		static void Remove(Store s, string key)
		{
			s.ints.Remove(key);
			s.floats.Remove(key);
			s.strings.Remove(key);
		}

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Values.ints.TryGetValue(key, out int v) ? v : defaultValue; }
		/// <summary>
		/// Unlike Unity, GetFloat has no overload without a default value here.
		/// </summary>
		public static float GetFloat(string key, float defaultValue) { return Values.floats.TryGetValue(key, out float v) ? v : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return Values.strings.TryGetValue(key, out string v) ? v : defaultValue; }

		public static void SetInt(string key, int value) { Store s = Values; Remove(s, key); s.ints[key] = value; Save(); }
		public static void SetFloat(string key, float value) { Store s = Values; Remove(s, key); s.floats[key] = value; Save(); }
		public static void SetString(string key, string value) { Store s = Values; Remove(s, key); s.strings[key] = value ?? ""; Save(); }

		public static bool HasKey(string key)
		{
			Store s = Values;
			return s.ints.ContainsKey(key) || s.floats.ContainsKey(key) || s.strings.ContainsKey(key);
		}
	}
}
