// Stand-in for the Unity engine: UnityEngine.Resources (files under Host.ResourcesPath: text files are TextAssets, images blank Sprites/Texture2Ds, sounds silent AudioClips, "<Name>.asset" JSON files ScriptableObjects; prefabs registered with Host.AddResource).
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly string[] s_TextExt = { ".txt", ".json", ".csv", ".bytes", ".xml", ".html", ".htm", ".yaml", ".md" };
		static readonly string[] s_ImageExt = { ".png", ".jpg", ".jpeg" };
		static readonly string[] s_AudioExt = { ".wav", ".mp3", ".ogg" };
		static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();
		internal static readonly Dictionary<string, Object> s_Registered = new Dictionary<string, Object>();
		static readonly Dictionary<string, Type> s_Scripts = new Dictionary<string, Type>();

		static string Clean(string path) { return (path ?? "").Replace('\\', '/').Trim('/'); }

		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path, Type systemTypeInstance)
		{
			path = Clean(path);
			if (s_Registered.TryGetValue(path, out Object reg) && reg && systemTypeInstance.IsInstanceOfType(reg)) return reg;
			string dir = Path.Combine(Host.ResourcesPath, Path.GetDirectoryName(path) ?? "");
			if (!Directory.Exists(dir)) return null;
			string file = Path.GetFileName(path);
			List<string> files = new List<string>(Directory.GetFiles(dir));
			files.Sort(StringComparer.Ordinal);
			foreach (bool exact in new[] { true, false })
				foreach (string f in files)
				{
					if (!string.Equals(Path.GetFileNameWithoutExtension(f), file, exact ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase)) continue;
					Object o = LoadFile(f, systemTypeInstance);
					if (o != null) return o;
				}
			return null;
		}

		public static T[] LoadAll<T>(string path) where T : Object
		{
			List<T> list = new List<T>();
			foreach (Object o in LoadAll(path, typeof(T))) list.Add((T)o);
			return list.ToArray();
		}
		public static Object[] LoadAll(string path, Type systemTypeInstance)
		{
			path = Clean(path);
			List<Object> list = new List<Object>();
			foreach (KeyValuePair<string, Object> r in s_Registered)
				if ((path == "" || r.Key.StartsWith(path + "/")) && r.Value && systemTypeInstance.IsInstanceOfType(r.Value)) list.Add(r.Value);
			string dir = Path.Combine(Host.ResourcesPath, path);
			if (!Directory.Exists(dir)) return list.ToArray();
			List<string> files = new List<string>(Directory.GetFiles(dir, "*", SearchOption.AllDirectories));
			files.Sort(StringComparer.Ordinal);
			foreach (string f in files)
			{
				Object o = LoadFile(f, systemTypeInstance);
				if (o != null) list.Add(o);
			}
			return list.ToArray();
		}

		public static Object[] FindObjectsOfTypeAll(Type type)
		{
			List<Object> list = new List<Object>();
			List<GameObject> all = new List<GameObject>(Engine.s_Objects);
			foreach (GameObject root in Engine.s_Assets) AddTree(root, all);
			foreach (GameObject go in all)
			{
				if (go.m_Destroyed) continue;
				if (type.IsInstanceOfType(go)) list.Add(go);
				foreach (Component c in go.m_Components)
					if (!c.m_Destroyed && type.IsInstanceOfType(c)) list.Add(c);
			}
			foreach (Object o in s_Cache.Values)
				if (o && type.IsInstanceOfType(o) && !list.Contains(o)) list.Add(o);
			return list.ToArray();
		}

		static void AddTree(GameObject go, List<GameObject> all)
		{
			all.Add(go);
			foreach (Transform ch in go.transform.m_Children) AddTree(ch.m_GameObject, all);
		}

		static bool Has(string[] list, string ext) { return Array.IndexOf(list, ext) >= 0; }

		static Object LoadFile(string file, Type type)
		{
			string ext = Path.GetExtension(file).ToLowerInvariant();
			Type kind = null;
			if (Has(s_TextExt, ext)) kind = typeof(TextAsset);
			else if (Has(s_ImageExt, ext)) kind = type == typeof(Sprite) ? typeof(Sprite) : typeof(Texture2D);
			else if (Has(s_AudioExt, ext)) kind = typeof(AudioClip);
			else if (ext == ".asset") kind = ScriptType(file, type);
			if (kind == null || !type.IsAssignableFrom(kind)) return null;

			string key = file + "|" + kind.FullName;
			if (s_Cache.TryGetValue(key, out Object cached) && cached) return cached;
			string name = Path.GetFileNameWithoutExtension(file);
			Object o;
			// Here every sound becomes a one-second clip, whatever its real length. Unity takes
			// the clip length from the audio file.
			if (kind == typeof(TextAsset)) o = new TextAsset(File.ReadAllBytes(file));
			else if (kind == typeof(Sprite) || kind == typeof(Texture2D))
			{
				// Only a PNG header sets the size here, so a JPEG always comes out 100 by 100.
				// Unity sizes a JPEG from its image data.
				int w = 100, h = 100;
				ImageSize(file, ref w, ref h);
				Texture2D tex = new Texture2D(w, h) { name = name };
				o = kind == typeof(Texture2D) ? (Object)tex : Sprite.Create(tex, new Rect(0f, 0f, w, h), new Vector2(0.5f, 0.5f));
			}
			else if (kind == typeof(AudioClip)) o = new AudioClip(name, 1f);
			else
			{
				ScriptableObject so = (ScriptableObject)Activator.CreateInstance(kind, true);
				using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file)))
					AssetReader.Populate(so, doc.RootElement);
				so.name = name;
				s_Cache[key] = so;
				so.Wake();
				return so;
			}
			o.name = name;
			s_Cache[key] = o;
			return o;
		}

		static void ImageSize(string file, ref int w, ref int h)
		{
			byte[] head = new byte[24];
			using (FileStream fs = File.OpenRead(file))
				if (fs.Read(head, 0, 24) < 24) return;
			if (head[0] != 0x89 || head[1] != (byte)'P') return;
			w = (head[16] << 24) | (head[17] << 16) | (head[18] << 8) | head[19];
			h = (head[20] << 24) | (head[21] << 16) | (head[22] << 8) | head[23];
		}

		// The class named by the asset's "m_Script", if it is a ScriptableObject of the wanted type.
		static Type ScriptType(string file, Type wanted)
		{
			string script;
			try
			{
				using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file)))
					script = doc.RootElement.TryGetProperty("m_Script", out JsonElement s) ? s.GetString() : null;
			}
			catch (JsonException) { return null; }
			if (string.IsNullOrEmpty(script)) return null;
			if (!s_Scripts.TryGetValue(script, out Type found))
			{
				// Unity's m_Script refers to a script asset by GUID. Here it is a type name,
				// matched against full or short names, first in the wanted type's assembly and
				// then in every loaded assembly.
				found = FindType(wanted.Assembly, script);
				if (found == null)
					foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
						if ((found = FindType(a, script)) != null) break;
				if (found != null) s_Scripts[script] = found;
			}
			return found != null && typeof(ScriptableObject).IsAssignableFrom(found) && !found.IsAbstract ? found : null;
		}

		static Type FindType(Assembly a, string name)
		{
			Type[] types;
			try { types = a.GetTypes(); }
			catch (ReflectionTypeLoadException e) { types = e.Types; }
			foreach (Type t in types)
				if (t != null && (t.FullName == name || t.Name == name) && typeof(ScriptableObject).IsAssignableFrom(t)) return t;
			return null;
		}

		internal static void Clear()
		{
			s_Cache.Clear();
			s_Registered.Clear();
		}
	}
}
