// Stand-in for Unity's engine: Random, seeded so runs repeat.
namespace UnityEngine
{
	/// <summary>
	/// Seeded Random whose float Range never returns max, unlike Unity's.
	/// </summary>
	public static class Random
	{
		static int s_Seed;
		static System.Random s_Rng = new System.Random(0);

		public static int seed
		{
			get { return s_Seed; }
			set { s_Seed = value; s_Rng = new System.Random(value); }
		}

		public static float Range(float min, float max) { return min + (float)s_Rng.NextDouble() * (max - min); }

		public static int Range(int min, int max)
		{
			if (min == max) return min;
			return min < max ? s_Rng.Next(min, max) : min - s_Rng.Next(0, min - max);
		}
	}
}
