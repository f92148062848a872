// Stand-in for Unity's Random (UnityEngine), written for ChibiTown's scripts.
namespace UnityEngine
{
	/// <summary>
	/// Float Range never returns max, unlike Unity's, which includes it.
	/// </summary>
	public static class Random
	{
		static System.Random rng = new System.Random();

		public static void InitState(int seed) { rng = new System.Random(seed); }

		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }

		public static Vector3 insideUnitSphere
		{
			get
			{
				Vector3 v;
				do v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
				while (Vector3.Dot(v, v) > 1);
				return v;
			}
		}
	}
}
