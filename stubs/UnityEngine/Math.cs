// A stand-in for the Unity engine: the vectors, rotations, noise, random numbers and colours that the scripts use.
using System;
using System.Linq;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public float magnitude { get { return (float) Math.Sqrt(Dot(this, this)); } }
		/// <summary>
		/// Only an exactly zero vector gives zero here; Unity also gives zero below a small length
		/// (1e-5).
		/// </summary>
		public Vector3 normalized { get { return magnitude > 0 ? this / magnitude : zero; } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return a + -b; }
		public static Vector3 operator -(Vector3 a) { return a * -1; }
		public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
		public static Vector3 operator *(float f, Vector3 a) { return a * f; }
		public static Vector3 operator /(Vector3 a, float f) { return a * (1 / f); }

		public static Vector3 Cross(Vector3 a, Vector3 b) {
			return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}

		public static float Dot(Vector3 a, Vector3 b) {
			return a.x * b.x + a.y * b.y + a.z * b.z;
		}

		public override string ToString() {
			return $"({x:F1}, {y:F1}, {z:F1})";
		}
	}

	public struct Vector4 {
		public float x, y, z, w;

		public Vector4(float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}
	}

	public struct Quaternion {
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }
		internal Quaternion inverse { get { return new Quaternion(-x, -y, -z, w); } }

		public static Quaternion AngleAxis(float degrees, Vector3 axis) {
			Vector3 a = axis.normalized * Mathf.Sin(degrees * Mathf.Deg2Rad / 2);
			return new Quaternion(a.x, a.y, a.z, (float) Math.Cos(degrees * Mathf.Deg2Rad / 2));
		}

		// Unity's order: z first, then x, then y.
		public static Quaternion Euler(float x, float y, float z) {
			return AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
		}

		// Turns forward onto the given direction with no roll; a positive x angle looks down.
		public static Quaternion LookRotation(Vector3 forward) {
			Vector3 f = forward.normalized;
			return Euler((float) -Math.Asin(f.y) / Mathf.Deg2Rad, (float) Math.Atan2(f.x, f.z) / Mathf.Deg2Rad, 0);
		}

		public static Quaternion operator *(Quaternion a, Quaternion b) {
			return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v) {
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = Vector3.Cross(u, v) * 2;
			return v + t * q.w + Vector3.Cross(u, t);
		}

		// Read back from the rotation matrix of y * x * z, each angle in 0..360.
		public Vector3 eulerAngles {
			get {
				double m12 = 2 * (y * z - w * x);
				return new Vector3(Degrees(Math.Asin(Math.Clamp(-m12, -1, 1))),
					Degrees(Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y))),
					Degrees(Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z))));
			}
		}

		static float Degrees(double radians) {
			float d = (float) (radians / Mathf.Deg2Rad) % 360;
			return d < 0 ? d + 360 : d;
		}
	}

	public static class Mathf {
		public const float Deg2Rad = (float) (Math.PI / 180);

		public static float Sin(float f) {
			return (float) Math.Sin(f);
		}

		public static int FloorToInt(float f) {
			return (int) Math.Floor(f);
		}

		// Gradient noise: a gradient of pseudo-random direction at each whole point, blended smoothly; about 0..1.
		public static float PerlinNoise(float x, float y) {
			// This noise's values at a point are its own, not those Unity gives; only the rough
			// 0..1 range is shared.
			int ix = FloorToInt(x), iy = FloorToInt(y);
			float fx = x - ix, fy = y - iy, u = Fade(fx);
			float bottom = Lerp(Gradient(ix, iy, fx, fy), Gradient(ix + 1, iy, fx - 1, fy), u);
			float top = Lerp(Gradient(ix, iy + 1, fx, fy - 1), Gradient(ix + 1, iy + 1, fx - 1, fy - 1), u);
			return 0.5f + 0.7f * Lerp(bottom, top, Fade(fy));
		}

		static float Fade(float t) {
			return t * t * t * (t * (t * 6 - 15) + 10);
		}

		static float Lerp(float a, float b, float t) {
			return a + (b - a) * t;
		}

		static readonly Vector2[] directions = Enumerable.Range(0, 16).Select(i => new Vector2((float) Math.Cos(i * Math.PI / 8), (float) Math.Sin(i * Math.PI / 8))).ToArray();

		static float Gradient(int ix, int iy, float dx, float dy) {
			uint h = (uint) ix * 0x8da6b343 ^ (uint) iy * 0xd8163841;
			h = (h ^ (h >> 15)) * 0x2c1b3c6d;
			Vector2 g = directions[(h ^ (h >> 12)) & 15];
			return g.x * dx + g.y * dy;
		}
	}

	public static class Random {
		static System.Random generator = new System.Random();

		public static int Range(int min, int max) {
			return max <= min ? min : generator.Next(min, max);
		}

		public static float Range(float min, float max) {
			return min + (max - min) * generator.Next(0x1000001) / 0x1000000;
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b) : this(r, g, b, 1) {
		}

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color black { get { return new Color(0, 0, 0); } }
	}

	public struct Rect {
		public float xMin, yMin, width, height;

		public Rect(float xMin, float yMin, float width, float height) {
			this.xMin = xMin;
			this.yMin = yMin;
			this.width = width;
			this.height = height;
		}

		public float yMax { get { return yMin + height; } }
	}
}
