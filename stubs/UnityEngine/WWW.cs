// Stand-in for the Unity engine: UnityEngine.WWW (sends nothing over the network: every request fails, with no bytes and an error).
using System;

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

		public byte[] bytes { get { return new byte[0]; } }

		public string error { get { return "no network"; } }

		public void Dispose() { }
	}
}
