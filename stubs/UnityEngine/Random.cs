// Stand-in for the engine's Random: seedable pseudo-random numbers backed by System.Random.
namespace UnityEngine
{
	public sealed class Random
	{
		static int sSeed = 0;
		static System.Random sRandom = new System.Random(0);

		public static int seed
		{
			get { return sSeed; }
			set
			{
				sSeed = value;
				sRandom = new System.Random(value);
			}
		}

		// Integer range: min inclusive, max exclusive (min when max <= min).
		public static int Range(int min, int max)
		{
			if (max <= min)
			{
				return min;
			}
			return sRandom.Next(min, max);
		}

		// Float range: both ends inclusive.
		public static float Range(float min, float max)
		{
			return min + (float)sRandom.NextDouble() * (max - min);
		}

		internal static void Reset()
		{
			seed = 0;
		}
	}
}
