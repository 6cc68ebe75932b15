/*
 * Clamps a number into [_min, _max], taking the minimum with _max first, so _min wins if the
 * bounds cross (5 in [10, 3] gives 10).
 */
using UnityEngine;

public static class Clamp
{
		public static int I_Clamp (int _num, int _min, int _max)
		{
				int ret = 0;

				ret = Mathf.Min (_num, _max);
				ret = Mathf.Max (ret, _min);

				return ret;
		}

		public static float F_Clamp (float _num, float _min, float _max)
		{
				float ret = 0f;

				ret = Mathf.Min (_num, _max);
				ret = Mathf.Max (ret, _min);

				return ret;
		}
}
