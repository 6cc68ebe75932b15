// Stand-in for the Unity engine: UnityEngine.WWW (sends nothing over the network: every request comes back empty).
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

		public void Dispose() { }
	}
}
