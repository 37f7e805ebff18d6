// Part of the stand-in of the Unity engine: UnityEngine.Random (System.Random underneath; the host seeds it with InitState).
namespace UnityEngine
{
	public static class Random
	{
		static System.Random rng = new System.Random();

		/// <summary>Seeds the generator (Unity API; the host calls it for repeatable runs).</summary>
		public static void InitState(int seed) { rng = new System.Random(seed); }

		/// <summary>Integer in [min, max); min when max &lt;= min.</summary>
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
		/// <summary>Float in [min, max] inclusive.</summary>
		public static float Range(float min, float max) { return min + (max - min) * value; }
		public static float value { get { return (float)(rng.Next(0, 16777217) / 16777216.0); } }
	}
}
