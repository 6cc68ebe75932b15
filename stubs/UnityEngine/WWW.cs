// Stand-in for the Unity engine: UnityEngine.WWW (sends nothing over the network: every request fails as an unreachable host does).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		readonly string m_Url;

		public WWW(string url)
		{
			m_Url = url ?? "";
			Debug.Log("WWW: not downloaded (no network): " + m_Url);
		}

		public WWW(string url, byte[] postData) : this(url) { }
		public WWW(string url, byte[] postData, Dictionary<string, string> headers) : this(url) { }

		public string url { get { return m_Url; } }
		public bool isDone { get { return true; } }
		public float progress { get { return 1f; } }
		public float uploadProgress { get { return 1f; } }
		public int bytesDownloaded { get { return 0; } }
		public string error { get { return "Could not resolve host: " + Host(); } }
		public byte[] bytes { get { return new byte[0]; } }
		public string text { get { return ""; } }
		public Dictionary<string, string> responseHeaders { get { return new Dictionary<string, string>(); } }
		public Texture2D texture { get { return new Texture2D(8, 8); } }

		string Host()
		{
			Uri u;
			return Uri.TryCreate(m_Url, UriKind.Absolute, out u) ? u.Host : m_Url;
		}

		public void Dispose() { }

		public static string EscapeURL(string s) { return Uri.EscapeDataString(s ?? ""); }
		public static string UnEscapeURL(string s) { return Uri.UnescapeDataString(s ?? ""); }
	}
}
