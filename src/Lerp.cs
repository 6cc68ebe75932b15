/*
 * Moves _currentNum toward _targetNum by fraction _t, unclamped, so _t above 1 overshoots.
 */
using UnityEngine;

public static class Lerp
{

		public static float F_Lerp (float _currentNum, float _targetNum, float _t)
		{
				float ret = 0f;

				ret = _currentNum;
				ret += (_targetNum - _currentNum) * _t;
		
				return ret;
		}

}
