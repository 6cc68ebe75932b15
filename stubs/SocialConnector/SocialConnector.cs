// Stand-in for the SocialConnector plugin (the phone's share sheet): records and logs what was shared.
using UnityEngine;

namespace SocialConnector
{
	public static class SocialConnector
	{
		public static string LastText;
		public static string LastUrl;
		public static string LastImagePath;

		public static void Share(string text, string url)
		{
			Share(text, url, null);
		}

		public static void Share(string text, string url, string imagePath)
		{
			LastText = text;
			LastUrl = url;
			LastImagePath = imagePath;
			Debug.Log("Share: " + text + " " + url + (imagePath != null ? " [" + imagePath + "]" : ""));
		}
	}
}
