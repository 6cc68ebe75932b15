/*
 * Returns the rotation that turns _vector toward the direction from _start to _end.
 */
using UnityEngine;

public static class AMath
{

		public static Quaternion Vec3ToQuaternion (Vector3 _start, Vector3 _end, Vector3 _vector)
		{
				Vector3 dir = _end - _start;
				dir.Normalize ();
				return Quaternion.FromToRotation (_vector, dir);
		}
}
