// Stand-in for the Unity engine: UnityEngine.Application (scenes are the builders registered with Host; nothing goes over the network).
using System;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		static readonly byte[] s_BlankPng = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==");

		public static bool isPlaying { get { return true; } }
		public static string version { get; internal set; } = "1.0";
		public static SystemLanguage systemLanguage { get; internal set; } = SystemLanguage.English;
		public static NetworkReachability internetReachability { get; internal set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static int targetFrameRate { get; set; } = -1;
		public static string persistentDataPath { get { return Folder(Host.DataPath); } }
		public static string temporaryCachePath { get { return Folder(Path.Combine(Host.DataPath, "Cache")); } }

		static string Folder(string path)
		{
			Directory.CreateDirectory(path);
			return path;
		}

		/// <summary>
		/// This only logs the address, while Unity opens it in the browser or the matching app.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }

		public static AsyncOperation LoadLevelAsync(string name)
		{
			AsyncOperation op = new AsyncOperation { m_Scene = name, m_StartFrame = Time.frameCount };
			Engine.s_PendingAsync = op;
			return op;
		}

		public static void CaptureScreenshot(string filename) { CaptureScreenshot(filename, 1); }
		public static void CaptureScreenshot(string filename, int superSize)
		{
			string path = Path.IsPathRooted(filename) ? filename : Path.Combine(persistentDataPath, filename);
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			// This writes the same fixed bytes whatever is on screen and ignores superSize, while
			// Unity saves the rendered frame.
			File.WriteAllBytes(path, s_BlankPng);
		}
	}
}
