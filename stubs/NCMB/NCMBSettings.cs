// Stand-in for the mobile backend SDK: its settings. The backend is a folder; without it every call fails as an unreachable server does.
using System;
using System.IO;

namespace NCMB
{
	public static class NCMBSettings
	{
		public static string DataPath = Environment.GetEnvironmentVariable("NCMB_DATA");

		internal static NCMBException Unreachable()
		{
			if (string.IsNullOrEmpty(DataPath) || !Directory.Exists(DataPath))
			{
				return new NCMBException("The backend could not be reached.");
			}
			return null;
		}
	}
}
