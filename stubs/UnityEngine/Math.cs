// Stand-in for the Unity engine: vectors and rotations, handed on to System.Numerics.
using System;
using N = System.Numerics.Vector3;
using Q = System.Numerics.Quaternion;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 right => new Vector3(1, 0, 0);
		public static implicit operator N(Vector3 v) => new N(v.x, v.y, v.z);
		public static implicit operator Vector3(N v) => new Vector3(v.X, v.Y, v.Z);
		public static Vector3 operator +(Vector3 a, Vector3 b) => (N)a + (N)b;
		public static Vector3 operator -(Vector3 a, Vector3 b) => (N)a - (N)b;
		public static Vector3 operator -(Vector3 a) => -(N)a;
		public static Vector3 operator *(Vector3 a, float d) => (N)a * d;
		public static Vector3 operator *(float d, Vector3 a) => (N)a * d;
		public float magnitude => ((N)this).Length();
		public void Normalize() { this = magnitude > 1e-5f ? (N)this / magnitude : N.Zero; }
		public static float Distance(Vector3 a, Vector3 b) => N.Distance(a, b);
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => N.Lerp(a, b, Math.Clamp(t, 0, 1));
		public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
	}

	public struct Quaternion {
		public float x, y, z, w;
		public static Quaternion identity => Q.Identity;
		public static implicit operator Q(Quaternion q) => new Q(q.x, q.y, q.z, q.w);
		public static implicit operator Quaternion(Q q) => new Quaternion { x = q.X, y = q.Y, z = q.Z, w = q.W };
		public static Quaternion operator *(Quaternion a, Quaternion b) => (Q)a * (Q)b;
		public static Quaternion Euler(float x, float y, float z) => Q.CreateFromYawPitchRoll(y * MathF.PI / 180, x * MathF.PI / 180, z * MathF.PI / 180);
		public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => Q.Slerp(a, b, Math.Clamp(t, 0, 1));
		/// <summary>
		/// A zero forward gives NaN here, as normalizing it divides by zero; Unity returns the
		/// identity rotation for it.
		/// </summary>
		public static Quaternion LookRotation(Vector3 forward, Vector3 upwards) {
			N z = N.Normalize(forward), x = N.Normalize(N.Cross(upwards, z)), y = N.Cross(z, x);
			return Q.CreateFromRotationMatrix(new System.Numerics.Matrix4x4(x.X, x.Y, x.Z, 0, y.X, y.Y, y.Z, 0, z.X, z.Y, z.Z, 0, 0, 0, 0, 1));
		}
		public override string ToString() => $"({x:F2}, {y:F2}, {z:F2}, {w:F2})";
	}
}
