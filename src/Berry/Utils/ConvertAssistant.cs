using UnityEngine;

namespace Berry.Utils
{
	/// <summary>
	/// Board coordinates to world positions: one unit a slot, the board centred on the origin.
	/// </summary>
	public static class ConvertAssistant
	{
		public static Vector3 ToPosition(int2 coord, int width, int height)
		{
			return new Vector3(coord.x - (width - 1) * 0.5f, coord.y - (height - 1) * 0.5f, 0f);
		}
	}
}
