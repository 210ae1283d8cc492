// Stand-in for Unity's Rect, Ray, Bounds (engine value types).
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

		public static bool operator ==(Rect a, Rect b) { return a.x == b.x && a.y == b.y && a.width == b.width && a.height == b.height; }
		public static bool operator !=(Rect a, Rect b) { return !(a == b); }

		public override bool Equals(object other) { return other is Rect r && this == r; }
		public override int GetHashCode() { return HashCode.Combine(x, y, width, height); }
		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height);
		}
	}

	public struct Ray
	{
		Vector3 v3Origin;
		Vector3 v3Direction;

		public Ray(Vector3 origin, Vector3 direction) { v3Origin = origin; v3Direction = direction.normalized; }

		public Vector3 origin { get { return v3Origin; } set { v3Origin = value; } }
		public Vector3 direction { get { return v3Direction; } set { v3Direction = value.normalized; } }

		public Vector3 GetPoint(float distance) { return v3Origin + v3Direction * distance; }

		public override string ToString() { return "Origin: " + v3Origin + ", Dir: " + v3Direction; }
	}

	public struct Bounds
	{
		Vector3 v3Center;
		Vector3 v3Extents;

		public Bounds(Vector3 center, Vector3 size) { v3Center = center; v3Extents = size * 0.5f; }

		public Vector3 center { get { return v3Center; } set { v3Center = value; } }
		public Vector3 min { get { return v3Center - v3Extents; } }
		public Vector3 max { get { return v3Center + v3Extents; } }

		public void Encapsulate(Vector3 point)
		{
			Vector3 lo = min, hi = max;
			lo = new Vector3(Mathf.Min(lo.x, point.x), Mathf.Min(lo.y, point.y), Mathf.Min(lo.z, point.z));
			hi = new Vector3(Mathf.Max(hi.x, point.x), Mathf.Max(hi.y, point.y), Mathf.Max(hi.z, point.z));
			v3Center = (lo + hi) * 0.5f; v3Extents = (hi - lo) * 0.5f;
		}

		public Vector3 ClosestPoint(Vector3 point)
		{
			Vector3 lo = min, hi = max;
			return new Vector3(Mathf.Clamp(point.x, lo.x, hi.x), Mathf.Clamp(point.y, lo.y, hi.y), Mathf.Clamp(point.z, lo.z, hi.z));
		}

		public bool Intersects(Bounds other)
		{
			Vector3 v3Min = min, v3Max = max, v3OtherMin = other.min, v3OtherMax = other.max;
			return v3Min.x <= v3OtherMax.x && v3Max.x >= v3OtherMin.x
				&& v3Min.y <= v3OtherMax.y && v3Max.y >= v3OtherMin.y
				&& v3Min.z <= v3OtherMax.z && v3Max.z >= v3OtherMin.z;
		}

		// Distance along the ray to where it enters the box; negative when the ray starts inside.
		public bool IntersectRay(Ray ray, out float distance)
		{
			float fEnter = float.NegativeInfinity, fExit = float.PositiveInfinity;
			Vector3 v3Min = min, v3Max = max, v3Origin = ray.origin, v3Dir = ray.direction;
			for (int i = 0; i < 3; i++)
			{
				if (Mathf.Abs(v3Dir[i]) < 1e-12f)
				{
					if (v3Origin[i] < v3Min[i] || v3Origin[i] > v3Max[i]) { distance = 0f; return false; }
					continue;
				}
				float t1 = (v3Min[i] - v3Origin[i]) / v3Dir[i];
				float t2 = (v3Max[i] - v3Origin[i]) / v3Dir[i];
				if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
				fEnter = Mathf.Max(fEnter, t1);
				fExit = Mathf.Min(fExit, t2);
			}
			distance = fEnter;
			return fEnter <= fExit && fExit >= 0f;
		}

		/// <summary>
		/// An exact comparison of centre and extents; Unity's Bounds also has an == operator, which
		/// this struct lacks.
		/// </summary>
		public override bool Equals(object other) { return other is Bounds b && v3Center.Equals(b.v3Center) && v3Extents.Equals(b.v3Extents); }
		public override int GetHashCode() { return HashCode.Combine(v3Center, v3Extents); }
		public override string ToString() { return "Center: " + v3Center + ", Extents: " + v3Extents; }
	}
}
