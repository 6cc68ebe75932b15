using System.Collections.Generic;

/// <summary>
/// Named values watched while debugging, the last value of each.
/// </summary>
public static class DebugPanel
{
	static Dictionary<string, string> s_Values = new Dictionary<string, string>();

	public static void Log(string name, object value)
	{
		s_Values[name] = value == null ? "null" : value.ToString();
	}
}
