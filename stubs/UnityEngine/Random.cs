// Stand-in for the Unity engine: Random (one System.Random; the stand-in reseeds it on reset).
namespace UnityEngine
{
	public static class Random
	{
		static System.Random rng = new System.Random();

		internal static void Seed(int seed) { rng = new System.Random(seed); }

		// 0..1, both ends included.
		public static float value { get { return (float)(rng.Next() / (double)(int.MaxValue - 1)); } }

		public static float Range(float min, float max) { return min + (max - min) * value; }

		// max excluded; min when the range is empty.
		public static int Range(int min, int max)
		{
			if (min < max) return rng.Next(min, max);
			return min == max ? min : rng.Next(max + 1, min + 1);
		}
	}
}
