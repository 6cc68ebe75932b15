// Stand-in for the Unity engine: UnityEngine.Random.
namespace UnityEngine
{
	public static class Random
	{
		static System.Random s_Random = new System.Random();

		public static void InitState(int seed) { s_Random = new System.Random(seed); }

		/// <summary>
		/// Only the int overload of Range exists here.
		/// </summary>
		public static int Range(int min, int max)
		{
			return min >= max ? min : s_Random.Next(min, max);
		}
	}
}
