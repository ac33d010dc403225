// Stand-in for Unity's Random: one seeded System.Random so runs repeat exactly.
using System;

namespace UnityEngine
{
	public static class Random
	{
		static int s_seed = 12345;
		static System.Random s_rng = new System.Random(s_seed);

		// Reseeding restarts the sequence, as Unity's does.
		public static int seed
		{
			get { return s_seed; }
			set { s_seed = value; s_rng = new System.Random(value); }
		}

		// Float range: min and max inclusive.
		public static float Range(float min, float max) => min + (max - min) * (float)s_rng.NextDouble();

		// Int range: max exclusive; answers min when max <= min.
		public static int Range(int min, int max) => max <= min ? min : s_rng.Next(min, max);

		// Uniformly random rotation (Shoemake's method).
		public static Quaternion rotation
		{
			get
			{
				double u1 = s_rng.NextDouble(), u2 = s_rng.NextDouble() * 2 * Math.PI, u3 = s_rng.NextDouble() * 2 * Math.PI;
				double a = Math.Sqrt(1 - u1), b = Math.Sqrt(u1);
				return new Quaternion((float)(a * Math.Sin(u2)), (float)(a * Math.Cos(u2)), (float)(b * Math.Sin(u3)), (float)(b * Math.Cos(u3)));
			}
		}
	}
}
