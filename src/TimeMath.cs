/*
 * Converts between seconds, minutes and hours using float arithmetic, truncating each result
 * toward zero to an int.
 */
using UnityEngine;

public static class TimeMath
{
		const float HOUR = 3600;
		const float MINUTE = 60f;

		public static int SecondToHour (float _second)
		{
				float hour = _second / HOUR;
				return (int)hour;
		}

		public static int SecondToMinute (float _second)
		{
				float minute = _second / MINUTE;
				// Wraps the value into 0 to 59, so 3725 seconds gives 62 minutes, then 2.
				minute %= MINUTE;
				return (int)minute;
		}

		public static int HourToSecond (float _hour)
		{
				float second = _hour * HOUR;
				return (int)second;
		}

		public static int MinuteToSecond (float _minute)
		{
				float second = _minute * MINUTE;
				return (int)second;
		}

		public static int MinuteToHour (float _minute)
		{
				float hour = _minute / MINUTE;
				return (int)hour;
		}

		public static int GetSecond (float _second)
		{
				// Gives the seconds left within the minute: 3725 gives 5.
				float second = _second % MINUTE;
				return (int)second;
		}

}
