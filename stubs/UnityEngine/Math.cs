// Stand-in for Unity's math types (namespace UnityEngine): vectors, quaternions, a 4x4 matrix, Mathf,
// Rect, Color, Ray and a seeded Random. They follow Unity's conventions: left-handed, Y up, Z forward,
// Euler angles in degrees applied Z, then X, then Y.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public float magnitude => MathF.Sqrt(x * x + y * y);
		public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
		public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
		public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
		public override string ToString() => $"({x:0.0}, {y:0.0})";
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 one => new Vector3(1, 1, 1);
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 right => new Vector3(1, 0, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator *(float d, Vector3 a) => a * d;
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
		public static bool operator ==(Vector3 a, Vector3 b) => (a - b).magnitude < 1e-5f;
		public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
		public override bool Equals(object o) => o is Vector3 v && this == v;
		public override int GetHashCode() => HashCode.Combine(x, y, z);
		public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
		public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);

		/// <summary>Turns current toward target by at most maxRadians, its length by at most maxMagnitude.</summary>
		public static Vector3 RotateTowards(Vector3 current, Vector3 target, float maxRadians, float maxMagnitude)
		{
			float from = current.magnitude, to = target.magnitude;
			if (from < 1e-5f || to < 1e-5f) return target;
			Vector3 a = current / from, b = target / to;
			float angle = MathF.Acos(Mathf.Clamp(Dot(a, b), -1, 1));
			float length = from + Mathf.Clamp(to - from, -maxMagnitude, maxMagnitude);
			if (angle <= maxRadians) return b * length;
			Vector3 axis = Cross(a, b);
			if (axis.magnitude < 1e-5f) axis = Cross(a, Math.Abs(a.y) < 0.9f ? up : right);
			return Quaternion.AngleAxis(maxRadians * Mathf.Rad2Deg, axis) * a * length;
		}

		public override string ToString() => $"({x:0.0}, {y:0.0}, {z:0.0})";
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity => new Quaternion(0, 0, 0, 1);

		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = 2 * Vector3.Cross(u, v);
			return v + q.w * t + Vector3.Cross(u, t);
		}

		public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			Vector3 n = axis.normalized;
			float h = angle * Mathf.Deg2Rad / 2, s = MathF.Sin(h);
			return new Quaternion(n.x * s, n.y * s, n.z * s, MathF.Cos(h));
		}

		public static Quaternion Euler(float x, float y, float z) =>
			AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);

		public static Quaternion Euler(Vector3 e) => Euler(e.x, e.y, e.z);

		public Vector3 eulerAngles
		{
			get
			{
				Vector3 f = this * Vector3.forward, u = this * Vector3.up, r = this * Vector3.right;
				float pitch = MathF.Asin(Mathf.Clamp(-f.y, -1, 1)), yaw, roll;
				if (MathF.Abs(f.y) < 0.9999f)
				{
					yaw = MathF.Atan2(f.x, f.z);
					roll = MathF.Atan2(r.y, u.y);
				}
				else
				{
					yaw = MathF.Atan2(-r.z, r.x);
					roll = 0;
				}
				return new Vector3(Wrap(pitch * Mathf.Rad2Deg), Wrap(yaw * Mathf.Rad2Deg), Wrap(roll * Mathf.Rad2Deg));
			}
		}

		static float Wrap(float a) { a %= 360; return a < 0 ? a + 360 : a; }

		public static Quaternion LookRotation(Vector3 forward) => LookRotation(forward, Vector3.up);

		public static Quaternion LookRotation(Vector3 forward, Vector3 up)
		{
			Vector3 z = forward.normalized;
			if (z.magnitude < 1e-5f) return identity;
			Vector3 x = Vector3.Cross(up, z).normalized;
			if (x.magnitude < 1e-5f) x = Vector3.Cross(Vector3.forward, z).normalized;
			Vector3 y = Vector3.Cross(z, x);
			return FromAxes(x, y, z);
		}

		static Quaternion FromAxes(Vector3 x, Vector3 y, Vector3 z)
		{
			float trace = x.x + y.y + z.z;
			if (trace > 0)
			{
				float s = MathF.Sqrt(trace + 1) * 2;
				return new Quaternion((y.z - z.y) / s, (z.x - x.z) / s, (x.y - y.x) / s, s / 4);
			}
			if (x.x > y.y && x.x > z.z)
			{
				float s = MathF.Sqrt(1 + x.x - y.y - z.z) * 2;
				return new Quaternion(s / 4, (y.x + x.y) / s, (z.x + x.z) / s, (y.z - z.y) / s);
			}
			if (y.y > z.z)
			{
				float s = MathF.Sqrt(1 + y.y - x.x - z.z) * 2;
				return new Quaternion((y.x + x.y) / s, s / 4, (z.y + y.z) / s, (z.x - x.z) / s);
			}
			float t = MathF.Sqrt(1 + z.z - x.x - y.y) * 2;
			return new Quaternion((z.x + x.z) / t, (z.y + y.z) / t, t / 4, (x.y - y.x) / t);
		}

		public static Quaternion FromToRotation(Vector3 from, Vector3 to)
		{
			Vector3 a = from.normalized, b = to.normalized;
			Vector3 axis = Vector3.Cross(a, b);
			float dot = Mathf.Clamp(Vector3.Dot(a, b), -1, 1);
			if (axis.magnitude < 1e-5f)
				return dot > 0 ? identity : AngleAxis(180, Vector3.Cross(a, MathF.Abs(a.y) < 0.9f ? Vector3.up : Vector3.right));
			return AngleAxis(MathF.Acos(dot) * Mathf.Rad2Deg, axis);
		}

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Clamp(t, 0, 1);
			float dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
			if (dot < 0) { b = new Quaternion(-b.x, -b.y, -b.z, -b.w); dot = -dot; }
			float wa = 1 - t, wb = t;
			if (dot < 0.9995f)
			{
				float theta = MathF.Acos(dot), sin = MathF.Sin(theta);
				wa = MathF.Sin((1 - t) * theta) / sin;
				wb = MathF.Sin(t * theta) / sin;
			}
			Quaternion q = new Quaternion(a.x * wa + b.x * wb, a.y * wa + b.y * wb, a.z * wa + b.z * wb, a.w * wa + b.w * wb);
			float m = MathF.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m);
		}
	}

	public struct Matrix4x4
	{
		float[] m; // row-major

		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
		{
			Vector3 x = q * Vector3.right * s.x, y = q * Vector3.up * s.y, z = q * Vector3.forward * s.z;
			return new Matrix4x4 { m = new float[] { x.x, y.x, z.x, pos.x, x.y, y.y, z.y, pos.y, x.z, y.z, z.z, pos.z, 0, 0, 0, 1 } };
		}

		/// <summary>The inverse by Gauss-Jordan elimination.</summary>
		public Matrix4x4 inverse
		{
			get
			{
				float[] a = (float[])(m ?? new float[16]).Clone(), r = new float[16];
				for (int i = 0; i < 4; i++) r[i * 5] = 1;
				for (int c = 0; c < 4; c++)
				{
					int p = c;
					for (int i = c + 1; i < 4; i++) if (MathF.Abs(a[i * 4 + c]) > MathF.Abs(a[p * 4 + c])) p = i;
					if (MathF.Abs(a[p * 4 + c]) < 1e-8f) return new Matrix4x4 { m = new float[16] };
					for (int k = 0; k < 4; k++)
					{
						(a[c * 4 + k], a[p * 4 + k]) = (a[p * 4 + k], a[c * 4 + k]);
						(r[c * 4 + k], r[p * 4 + k]) = (r[p * 4 + k], r[c * 4 + k]);
					}
					float d = a[c * 4 + c];
					for (int k = 0; k < 4; k++) { a[c * 4 + k] /= d; r[c * 4 + k] /= d; }
					for (int i = 0; i < 4; i++)
					{
						if (i == c) continue;
						float f = a[i * 4 + c];
						for (int k = 0; k < 4; k++) { a[i * 4 + k] -= f * a[c * 4 + k]; r[i * 4 + k] -= f * r[c * 4 + k]; }
					}
				}
				return new Matrix4x4 { m = r };
			}
		}
	}

	public static class Mathf
	{
		public const float Deg2Rad = MathF.PI / 180, Rad2Deg = 180 / MathF.PI;
		public static float Sign(float f) => f >= 0 ? 1 : -1;
		public static float Clamp(float v, float min, float max) => v < min ? min : v > max ? max : v;
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains(Vector2 p) => p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
		public override string ToString() => $"({x:0}, {y:0}, {width:0}, {height:0})";
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color red => new Color(1, 0, 0, 1);
		public static Color blue => new Color(0, 0, 1, 1);
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	/// <summary>Seeded, so that runs repeat; the host seeds it anew for each run.</summary>
	public static class Random
	{
		/// <summary>
		/// Unity seeds its generator from a varying value at startup, whereas this one begins at
		/// seed 1.
		/// </summary>
		internal static System.Random rng = new System.Random(1);
		public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
		/// <summary>
		/// NextDouble stays below 1, so this never returns max, whereas Unity's float Range can
		/// return max as well as min: min 2 and max 5 give values from 2 up to just under 5.
		/// </summary>
		public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
	}
}
