// Stand-in for the Unity engine: UnityEngine.Advertisements.ShowOptions.
using System;

namespace UnityEngine.Advertisements
{
	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}
}
