// Stand-ins for the game engine's Mathf and Random (seedable, for repeatable runs).
namespace UnityEngine
{
	public static class Mathf
	{
		public const float Deg2Rad = (float)(System.Math.PI / 180);
		public const float Rad2Deg = (float)(180 / System.Math.PI);

		public static float Sqrt(float f) { return (float)System.Math.Sqrt(f); }
		public static float Abs(float f) { return System.Math.Abs(f); }
		public static float Pow(float f, float p) { return (float)System.Math.Pow(f, p); }
		public static int Max(int a, int b) { return System.Math.Max(a, b); }
		public static float Clamp01(float value) { return value < 0 ? 0 : (value > 1 ? 1 : value); }
	}

	public static class Random
	{
		/// <summary>
		/// Unity uses another generator, so a seed gives different numbers here than in the engine.
		/// </summary>
		static System.Random s_Random = new System.Random();

		public static int seed { set { s_Random = new System.Random(value); } }

		// min inclusive, max exclusive.
		public static int Range(int min, int max) { return max <= min ? min : s_Random.Next(min, max); }

		// Both ends inclusive.
		public static float Range(float min, float max) { return min + (float)s_Random.NextDouble() * (max - min); }
	}
}
