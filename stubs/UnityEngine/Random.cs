// Stand-in for the engine's scripting API: Random.
namespace UnityEngine
{
	public static class Random
	{
		static System.Random rng = new System.Random(0);

		// A fixed seed at each start, so that runs repeat.
		internal static void Reset()
		{
			rng = new System.Random(0);
		}

		// 0..1, both ends included.
		public static float value { get { return (float)(rng.Next(0x1000001) / (double)0x1000000); } }

		public static float Range(float min, float max)
		{
			return min + (max - min) * value;
		}

		// max excluded; min when max <= min.
		public static int Range(int min, int max)
		{
			return max > min ? rng.Next(min, max) : min;
		}

		public static Vector2 insideUnitCircle
		{
			get
			{
				Vector2 v;
				do
					v = new Vector2(Range(-1f, 1f), Range(-1f, 1f));
				while (v.sqrMagnitude > 1f);
				return v;
			}
		}

		public static Vector3 insideUnitSphere
		{
			get
			{
				Vector3 v;
				do
					v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
				while (v.sqrMagnitude > 1f);
				return v;
			}
		}
	}
}
