// Stand-in for Unity's Random, drawn from a System.Random that the host seeds.
using System;

namespace UnityEngine {
	public static class Random {
		internal static System.Random rng = new System.Random(0);
		public static int Range(int min, int max) => min >= max ? min : rng.Next(min, max);
		public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
		// Uniformly distributed rotation.
		public static Quaternion rotation {
			get {
				double u = rng.NextDouble(), a = 2 * Math.PI * rng.NextDouble(), b = 2 * Math.PI * rng.NextDouble();
				double s = Math.Sqrt(1 - u), t = Math.Sqrt(u);
				return new Quaternion((float)(s * Math.Sin(a)), (float)(s * Math.Cos(a)), (float)(t * Math.Sin(b)), (float)(t * Math.Cos(b)));
			}
		}
	}
}
