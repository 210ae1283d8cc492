// Stand-in for Unity's Mathf (engine value types).
using System;

namespace UnityEngine
{
	public struct Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;

		public const float Infinity = float.PositiveInfinity;
		public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
		public static float Tan(float f) { return (float)Math.Tan(f); }
		public static int Min(int a, int b) { return a < b ? a : b; }
		public static float Abs(float f) { return Math.Abs(f); }
		public static int Abs(int i) { return Math.Abs(i); }
		public static float Min(float a, float b) { return a < b ? a : b; }
		public static float Max(float a, float b) { return a > b ? a : b; }
		public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Cos(float f) { return (float)Math.Cos(f); }
		public static float Asin(float f) { return (float)Math.Asin(f); }
		public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }

		public static float Clamp(float value, float min, float max)
		{
			if (value < min) return min;
			if (value > max) return max;
			return value;
		}

		public static float Clamp01(float value) { return Clamp(value, 0f, 1f); }

		public static float InverseLerp(float a, float b, float value)
		{
			if (a == b) return 0f;
			return Clamp01((value - a) / (b - a));
		}

		/// <summary>
		/// Unlike Unity's Repeat, the result is not clamped to the range 0 to length, so float
		/// rounding can leave it just outside that range.
		/// </summary>
		public static float Repeat(float t, float length) { return t - (float)Math.Floor(t / length) * length; }
	}
}
