// A stand-in for Unity's UnityEngine, not Unity's code: the math that the scripts call, on System.Numerics.
using System;
using System.Globalization;
using N = System.Numerics;

namespace UnityEngine;

public struct Vector3 {
	public float x, y, z;

	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

	public static Vector3 zero => new Vector3(0, 0, 0);
	public static Vector3 up => new Vector3(0, 1, 0);
	internal N.Vector3 numerics => new N.Vector3(x, y, z);
	internal static Vector3 From(N.Vector3 v) => new Vector3(v.X, v.Y, v.Z);

	public static Vector3 operator +(Vector3 a, Vector3 b) => From(a.numerics + b.numerics);
	public static Vector3 operator -(Vector3 a, Vector3 b) => From(a.numerics - b.numerics);
	public static Vector3 operator -(Vector3 a) => From(-a.numerics);
	public static float Distance(Vector3 a, Vector3 b) => N.Vector3.Distance(a.numerics, b.numerics);

	public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
}

public struct Quaternion {
	public float x, y, z, w;
	const float Deg2Rad = MathF.PI / 180;

	public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

	N.Quaternion numerics => new N.Quaternion(x, y, z, w);
	static Quaternion From(N.Quaternion q) => new Quaternion(q.X, q.Y, q.Z, q.W);

	public static Quaternion operator *(Quaternion a, Quaternion b) => From(a.numerics * b.numerics);
	// turns the vector
	public static Vector3 operator *(Quaternion q, Vector3 v) => Vector3.From(N.Vector3.Transform(v.numerics, q.numerics));
	public static Quaternion Inverse(Quaternion q) => From(N.Quaternion.Inverse(q.numerics));
	// degrees, turned about z first, then x, then y
	public static Quaternion Euler(float x, float y, float z) => From(N.Quaternion.CreateFromYawPitchRoll(y * Deg2Rad, x * Deg2Rad, z * Deg2Rad));
	public static Quaternion AngleAxis(float angle, Vector3 axis) => From(N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(axis.numerics), angle * Deg2Rad));

	public void ToAngleAxis(out float angle, out Vector3 axis) {
		double half = Math.Acos(Math.Clamp(w, -1, 1)), sin = Math.Sin(half);
		angle = (float)(half * 360 / Math.PI);
		// no turn has no axis of its own: x stands in
		axis = sin < 1e-6 ? new Vector3(1, 0, 0) : new Vector3((float)(x / sin), (float)(y / sin), (float)(z / sin));
	}

	// the angles of Euler, each in [0, 360), worked out in double and rounded once
	public Vector3 eulerAngles { get {
		double qx = x, qy = y, qz = z, qw = w;
		double ax = Math.Asin(Math.Clamp(2 * (qw * qx - qy * qz), -1, 1));
		double ay = Math.Atan2(2 * (qx * qz + qw * qy), 1 - 2 * (qx * qx + qy * qy));
		double az = Math.Atan2(2 * (qx * qy + qw * qz), 1 - 2 * (qx * qx + qz * qz));
		return new Vector3(Degrees(ax), Degrees(ay), Degrees(az));
	} }

	// 360 after rounding wraps to 0
	static float Degrees(double radians) => (float)((radians * 180 / Math.PI + 360) % 360) % 360;
}

public struct Matrix4x4 {
	N.Matrix4x4 m;

	public float this[int row, int column] { get => m[row, column]; set => m[row, column] = value; }
}

public static class Mathf {
	public static float Sqrt(float f) => MathF.Sqrt(f);
	public static float Max(float a, float b) => MathF.Max(a, b);
	// 1 for 0 too
	public static float Sign(float f) => f >= 0 ? 1 : -1;
}
