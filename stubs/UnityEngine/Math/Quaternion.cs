// Stand-in for Unity's Quaternion (engine value types).
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			Vector3 v3Axis = axis.normalized;
			float fHalf = angle * Mathf.Deg2Rad * 0.5f;
			float fSin = Mathf.Sin(fHalf);
			return new Quaternion(v3Axis.x * fSin, v3Axis.y * fSin, v3Axis.z * fSin, Mathf.Cos(fHalf));
		}

		// Unity's order: around z, then x, then y (world axes).
		public static Quaternion Euler(float x, float y, float z)
		{
			return AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
		}

		public static Quaternion Euler(Vector3 euler) { return Euler(euler.x, euler.y, euler.z); }

		public Vector3 eulerAngles
		{
			get
			{
				// Rows of the rotation matrix Ry * Rx * Rz give the three angles.
				float m12 = 2f * (y * z - w * x);
				float fX, fY, fZ;
				if (Mathf.Abs(m12) < 0.99999f)
				{
					fX = Mathf.Asin(-m12);
					fY = Mathf.Atan2(2f * (x * z + w * y), 1f - 2f * (x * x + y * y));
					fZ = Mathf.Atan2(2f * (x * y + w * z), 1f - 2f * (x * x + z * z));
				}
				else
				{
					// Looking straight up or down: z is folded into y.
					fX = m12 < 0f ? Mathf.PI * 0.5f : -Mathf.PI * 0.5f;
					fY = Mathf.Atan2(-2f * (x * z - w * y), 1f - 2f * (y * y + z * z));
					fZ = 0f;
				}
				return new Vector3(WrapDegrees(fX * Mathf.Rad2Deg), WrapDegrees(fY * Mathf.Rad2Deg), WrapDegrees(fZ * Mathf.Rad2Deg));
			}
		}

		static float WrapDegrees(float f)
		{
			f = Mathf.Repeat(f, 360f);
			return f >= 360f ? 0f : f;
		}

		public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

		public static Quaternion LookRotation(Vector3 forward) { return LookRotation(forward, Vector3.up); }

		public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
		{
			Vector3 v3Z = forward.normalized;
			// A near-zero forward returns identity silently here; Unity also returns identity for
			// a zero viewing vector but logs a message saying so.
			if (v3Z.sqrMagnitude < 1e-10f) return identity;
			Vector3 v3X = Vector3.Cross(upwards, v3Z).normalized;
			if (v3X.sqrMagnitude < 1e-10f)
			{
				// Forward is parallel to up: any perpendicular axis will do.
				v3X = Vector3.Cross(Mathf.Abs(v3Z.x) < 0.9f ? Vector3.right : Vector3.forward, v3Z).normalized;
			}
			Vector3 v3Y = Vector3.Cross(v3Z, v3X);
			// Matrix with columns x, y, z to quaternion.
			float fTrace = v3X.x + v3Y.y + v3Z.z;
			Quaternion q;
			if (fTrace > 0f)
			{
				float s = Mathf.Sqrt(fTrace + 1f) * 2f;
				q = new Quaternion((v3Y.z - v3Z.y) / s, (v3Z.x - v3X.z) / s, (v3X.y - v3Y.x) / s, 0.25f * s);
			}
			else if (v3X.x > v3Y.y && v3X.x > v3Z.z)
			{
				float s = Mathf.Sqrt(1f + v3X.x - v3Y.y - v3Z.z) * 2f;
				q = new Quaternion(0.25f * s, (v3Y.x + v3X.y) / s, (v3Z.x + v3X.z) / s, (v3Y.z - v3Z.y) / s);
			}
			else if (v3Y.y > v3Z.z)
			{
				float s = Mathf.Sqrt(1f + v3Y.y - v3X.x - v3Z.z) * 2f;
				q = new Quaternion((v3Y.x + v3X.y) / s, 0.25f * s, (v3Z.y + v3Y.z) / s, (v3Z.x - v3X.z) / s);
			}
			else
			{
				float s = Mathf.Sqrt(1f + v3Z.z - v3X.x - v3Y.y) * 2f;
				q = new Quaternion((v3Z.x + v3X.z) / s, (v3Z.y + v3Y.z) / s, 0.25f * s, (v3X.y - v3Y.x) / s);
			}
			return q;
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		// Rotation matrix written out from the components; like Unity, (0,0,0,0) acts as identity.
		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			float xx = q.x * q.x, yy = q.y * q.y, zz = q.z * q.z;
			float xy = q.x * q.y, xz = q.x * q.z, yz = q.y * q.z;
			float wx = q.w * q.x, wy = q.w * q.y, wz = q.w * q.z;
			return new Vector3(
				(1f - 2f * (yy + zz)) * v.x + 2f * (xy - wz) * v.y + 2f * (xz + wy) * v.z,
				2f * (xy + wz) * v.x + (1f - 2f * (xx + zz)) * v.y + 2f * (yz - wx) * v.z,
				2f * (xz - wy) * v.x + 2f * (yz + wx) * v.y + (1f - 2f * (xx + yy)) * v.z);
		}

		public override bool Equals(object other)
		{
			return other is Quaternion q && x.Equals(q.x) && y.Equals(q.y) && z.Equals(q.z) && w.Equals(q.w);
		}
		public override int GetHashCode() { return HashCode.Combine(x, y, z, w); }
		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w);
		}
	}
}
