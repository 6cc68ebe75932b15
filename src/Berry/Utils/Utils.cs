/*
 * Direction and list helpers for board code: fixed side orders, each side's grid offset, turning a
 * side in 45-degree steps, a random list pick, and a coroutine that waits until a condition holds
 * unbroken.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Berry.Utils
{
	public static class Utils
	{
		/// <summary>
		/// Clockwise order from Top; RotateSide indexes this array, so reordering it changes every
		/// rotation.
		/// </summary>
		public static readonly Side[] allSides = { Side.Top, Side.TopRight, Side.Right, Side.BottomRight, Side.Bottom, Side.BottomLeft, Side.Left, Side.TopLeft };
		public static readonly Side[] straightSides = { Side.Top, Side.Right, Side.Bottom, Side.Left };

		public static int2 SideOffset(this Side side)
		{
			switch (side)
			{
			case Side.Top: return new int2(0, 1);
			case Side.Bottom: return new int2(0, -1);
			case Side.Right: return new int2(1, 0);
			case Side.Left: return new int2(-1, 0);
			case Side.TopRight: return new int2(1, 1);
			case Side.TopLeft: return new int2(-1, 1);
			case Side.BottomRight: return new int2(1, -1);
			case Side.BottomLeft: return new int2(-1, -1);
			}
			// Null gives a zero offset.
			return new int2(0, 0);
		}

		/// <summary>
		/// Turns clockwise by steps of 45 degrees (negative steps turn anticlockwise): RotateSide(Left, 2) is Top.
		/// </summary>
		public static Side RotateSide(Side side, int steps)
		{
			int i = Array.IndexOf(allSides, side);
			if (i < 0)
				return side;
			int n = allSides.Length;
			// Adding n before the second modulo keeps negative steps in range: Top is 0, and steps
			// -1 gives ((-1 % 8) + 8) % 8 = 7, TopLeft.
			return allSides[((i + steps) % n + n) % n];
		}

		public static T GetRandom<T>(IList<T> list)
		{
			if (list == null || list.Count == 0)
				return default(T);
			return list[UnityEngine.Random.Range(0, list.Count)];
		}

		/// <summary>
		/// Ends once the condition has held without a break for the given seconds.
		/// </summary>
		public static IEnumerator WaitFor(Func<bool> condition, float delay)
		{
			float time = 0f;
			while (time < delay)
			{
				if (condition())
					time += Time.deltaTime;
				else
					time = 0f;
				yield return 0;
			}
		}
	}
}
