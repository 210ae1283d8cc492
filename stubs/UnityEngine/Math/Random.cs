// Stand-in for Unity's Random (engine value types).
namespace UnityEngine
{
	public sealed class Random
	{
		static int iSeed = System.Environment.TickCount;
		static System.Random rng = new System.Random(iSeed);

		public static int seed
		{
			get { return iSeed; }
			set { iSeed = value; rng = new System.Random(value); }
		}

		// 0 to 1, both ends included.
		public static float value { get { return rng.Next(0, (1 << 24) + 1) / (float)(1 << 24); } }

		// max excluded; with max below min the range is mirrored (max, min].
		public static int Range(int min, int max)
		{
			if (max > min) return min + rng.Next(max - min);
			if (max < min) return min - rng.Next(min - max);
			return min;
		}

		// Both ends included.
		public static float Range(float min, float max) { return min + (max - min) * value; }
	}
}
