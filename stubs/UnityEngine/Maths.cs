// Stand-in for Unity's maths types (Vector2, Vector3, Quaternion, Mathf, Color, Rect, Matrix4x4, LayerMask, Random):
// only what src/ calls, with Unity's conventions (left-handed, y up, Euler order z, x, y).
using System;

namespace UnityEngine {

public struct Vector2 {
	public float x, y;
	public Vector2(float x, float y){ this.x = x; this.y = y; }
	public static Vector2 zero => new Vector2(0, 0);
	public static float Distance(Vector2 a, Vector2 b){ return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y)); }
	public static Vector2 operator +(Vector2 a, Vector2 b){ return new Vector2(a.x + b.x, a.y + b.y); }
	public static Vector2 operator -(Vector2 a, Vector2 b){ return new Vector2(a.x - b.x, a.y - b.y); }
	public static Vector2 operator *(Vector2 a, float d){ return new Vector2(a.x * d, a.y * d); }
	public static implicit operator Vector3(Vector2 v){ return new Vector3(v.x, v.y, 0); }
	public static implicit operator Vector2(Vector3 v){ return new Vector2(v.x, v.y); }
	public override string ToString(){ return $"({x:F2}, {y:F2})"; }
}

public struct Vector3 {
	public float x, y, z;
	public Vector3(float x, float y, float z){ this.x = x; this.y = y; this.z = z; }
	public Vector3(float x, float y){ this.x = x; this.y = y; z = 0; }
	public static Vector3 zero => new Vector3(0, 0, 0);
	public static Vector3 one => new Vector3(1, 1, 1);
	public static Vector3 forward => new Vector3(0, 0, 1);
	public static Vector3 back => new Vector3(0, 0, -1);
	public static Vector3 up => new Vector3(0, 1, 0);
	public static Vector3 down => new Vector3(0, -1, 0);
	public static Vector3 right => new Vector3(1, 0, 0);
	public static Vector3 left => new Vector3(-1, 0, 0);
	public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
	public float sqrMagnitude => x * x + y * y + z * z;
	public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }
	public float this[int i] {
		get { return i == 0 ? x : i == 1 ? y : z; }
		set { if (i == 0) x = value; else if (i == 1) y = value; else z = value; }
	}
	public static float Distance(Vector3 a, Vector3 b){ return (a - b).magnitude; }
	public static float Dot(Vector3 a, Vector3 b){ return a.x * b.x + a.y * b.y + a.z * b.z; }
	public static Vector3 Cross(Vector3 a, Vector3 b){ return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
	public static Vector3 Lerp(Vector3 a, Vector3 b, float t){ t = Mathf.Clamp01(t); return a + (b - a) * t; }
	public static Vector3 Scale(Vector3 a, Vector3 b){ return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
	public static Vector3 Min(Vector3 a, Vector3 b){ return new Vector3(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Min(a.z, b.z)); }
	public static Vector3 Max(Vector3 a, Vector3 b){ return new Vector3(Math.Max(a.x, b.x), Math.Max(a.y, b.y), Math.Max(a.z, b.z)); }
	public static float Angle(Vector3 a, Vector3 b){
		float d = a.magnitude * b.magnitude;
		return d < 1e-10f ? 0 : (float)(Math.Acos(Mathf.Clamp(Dot(a, b) / d, -1, 1)) * Mathf.Rad2Deg);
	}
	public static Vector3 operator +(Vector3 a, Vector3 b){ return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
	public static Vector3 operator -(Vector3 a, Vector3 b){ return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	public static Vector3 operator -(Vector3 a){ return new Vector3(-a.x, -a.y, -a.z); }
	public static Vector3 operator *(Vector3 a, float d){ return new Vector3(a.x * d, a.y * d, a.z * d); }
	public static Vector3 operator *(float d, Vector3 a){ return a * d; }
	public static Vector3 operator /(Vector3 a, float d){ return new Vector3(a.x / d, a.y / d, a.z / d); }
	public static bool operator ==(Vector3 a, Vector3 b){ return (a - b).sqrMagnitude < 1e-10f; }
	public static bool operator !=(Vector3 a, Vector3 b){ return !(a == b); }
	public override bool Equals(object o){ return o is Vector3 v && v == this; }
	public override int GetHashCode(){ return x.GetHashCode() ^ y.GetHashCode() << 2 ^ z.GetHashCode() >> 2; }
	public override string ToString(){ return $"({x:F2}, {y:F2}, {z:F2})"; }
}

public struct Quaternion {
	public float x, y, z, w;
	public Quaternion(float x, float y, float z, float w){ this.x = x; this.y = y; this.z = z; this.w = w; }
	public static Quaternion identity => new Quaternion(0, 0, 0, 1);

	static Quaternion axis(Vector3 a, float deg){
		float h = deg * Mathf.Deg2Rad * 0.5f, s = (float)Math.Sin(h);
		return new Quaternion(a.x * s, a.y * s, a.z * s, (float)Math.Cos(h));
	}
	public static Quaternion AngleAxis(float deg, Vector3 a){ return axis(a.normalized, deg); }
	// z first, then x, then y
	public static Quaternion Euler(float x, float y, float z){ return axis(Vector3.up, y) * axis(Vector3.right, x) * axis(Vector3.forward, z); }
	public static Quaternion Euler(Vector3 e){ return Euler(e.x, e.y, e.z); }

	public Vector3 eulerAngles {
		get {
			Vector3 f = this * Vector3.forward, u = this * Vector3.up, r = this * Vector3.right;
			float ex = (float)Math.Asin(Mathf.Clamp(-f.y, -1, 1)), ey, ez;
			if (Math.Abs(f.y) < 0.9999f){
				ey = (float)Math.Atan2(f.x, f.z);
				ez = (float)Math.Atan2(r.y, u.y);
			} else {
				ey = (float)Math.Atan2(-r.z, r.x);
				ez = 0;
			}
			return new Vector3(wrap(ex * Mathf.Rad2Deg), wrap(ey * Mathf.Rad2Deg), wrap(ez * Mathf.Rad2Deg));
		}
		set { this = Euler(value); }
	}
	static float wrap(float a){ a %= 360; if (a < 0) a += 360; return a >= 360 ? 0 : a; }

	public static Quaternion LookRotation(Vector3 forward){ return LookRotation(forward, Vector3.up); }
	public static Quaternion LookRotation(Vector3 forward, Vector3 up){
		if (forward.sqrMagnitude < 1e-10f) return identity;
		Vector3 f = forward.normalized, r = Vector3.Cross(up, f);
		if (r.sqrMagnitude < 1e-10f) r = Vector3.Cross(Math.Abs(f.x) < 0.9f ? Vector3.right : Vector3.forward, f);
		r = r.normalized;
		Vector3 u = Vector3.Cross(f, r);
		return from_basis(r, u, f);
	}
	static Quaternion from_basis(Vector3 r, Vector3 u, Vector3 f){
		float m00 = r.x, m01 = u.x, m02 = f.x, m10 = r.y, m11 = u.y, m12 = f.y, m20 = r.z, m21 = u.z, m22 = f.z;
		float tr = m00 + m11 + m22;
		Quaternion q;
		if (tr > 0){
			float s = (float)Math.Sqrt(tr + 1) * 2;
			q = new Quaternion((m21 - m12) / s, (m02 - m20) / s, (m10 - m01) / s, 0.25f * s);
		} else if (m00 > m11 && m00 > m22){
			float s = (float)Math.Sqrt(1 + m00 - m11 - m22) * 2;
			q = new Quaternion(0.25f * s, (m01 + m10) / s, (m02 + m20) / s, (m21 - m12) / s);
		} else if (m11 > m22){
			float s = (float)Math.Sqrt(1 + m11 - m00 - m22) * 2;
			q = new Quaternion((m01 + m10) / s, 0.25f * s, (m12 + m21) / s, (m02 - m20) / s);
		} else {
			float s = (float)Math.Sqrt(1 + m22 - m00 - m11) * 2;
			q = new Quaternion((m02 + m20) / s, (m12 + m21) / s, 0.25f * s, (m10 - m01) / s);
		}
		return q.norm();
	}
	Quaternion norm(){ float m = (float)Math.Sqrt(x * x + y * y + z * z + w * w); return m < 1e-10f ? identity : new Quaternion(x / m, y / m, z / m, w / m); }
	public static float Dot(Quaternion a, Quaternion b){ return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w; }
	public static Quaternion Inverse(Quaternion q){ return new Quaternion(-q.x, -q.y, -q.z, q.w); }
	/// <summary>
	/// Unity returns 0 when the absolute dot exceeds 0.999999, but this always returns 2·acos of
	/// it. So two rotations that compare equal here can still give a small nonzero angle: a dot of
	/// 0.9999995 gives about 0.11 degrees.
	/// </summary>
	public static float Angle(Quaternion a, Quaternion b){ float d = Math.Min(Math.Abs(Dot(a, b)), 1); return (float)(2 * Math.Acos(d) * Mathf.Rad2Deg); }
	public static Quaternion Lerp(Quaternion a, Quaternion b, float t){
		t = Mathf.Clamp01(t);
		if (Dot(a, b) < 0) b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
		return new Quaternion(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t, a.w + (b.w - a.w) * t).norm();
	}
	public static Quaternion Slerp(Quaternion a, Quaternion b, float t){
		t = Mathf.Clamp01(t);
		float d = Dot(a, b);
		if (d < 0){ d = -d; b = new Quaternion(-b.x, -b.y, -b.z, -b.w); }
		if (d > 0.9995f) return Lerp(a, b, t);
		double th = Math.Acos(d), s = Math.Sin(th);
		float wa = (float)(Math.Sin((1 - t) * th) / s), wb = (float)(Math.Sin(t * th) / s);
		return new Quaternion(a.x * wa + b.x * wb, a.y * wa + b.y * wb, a.z * wa + b.z * wb, a.w * wa + b.w * wb).norm();
	}
	public static Quaternion operator *(Quaternion a, Quaternion b){
		return new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
			a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
	}
	public static Vector3 operator *(Quaternion q, Vector3 v){
		Vector3 u = new Vector3(q.x, q.y, q.z);
		Vector3 t = Vector3.Cross(u, v) * 2;
		return v + t * q.w + Vector3.Cross(u, t);
	}
	/// <summary>
	/// Taking the absolute dot makes q equal to -q in this stub. Unity compares the raw dot with
	/// 0.999999, so there a quaternion and its negation (the same rotation) are unequal.
	/// </summary>
	public static bool operator ==(Quaternion a, Quaternion b){ return Math.Abs(Dot(a, b)) > 0.999999f; }
	public static bool operator !=(Quaternion a, Quaternion b){ return !(a == b); }
	public override bool Equals(object o){ return o is Quaternion q && q == this; }
	public override int GetHashCode(){ return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode() ^ w.GetHashCode(); }
	public override string ToString(){ return $"({x:F3}, {y:F3}, {z:F3}, {w:F3})"; }
}

public static class Mathf {
	public const float PI = (float)Math.PI;
	public const float Deg2Rad = PI / 180f;
	public const float Rad2Deg = 180f / PI;
	public const float Infinity = float.PositiveInfinity;
	public static float Abs(float v){ return Math.Abs(v); }
	public static int Abs(int v){ return Math.Abs(v); }
	public static float Sin(float v){ return (float)Math.Sin(v); }
	public static float Cos(float v){ return (float)Math.Cos(v); }
	public static float Atan2(float y, float x){ return (float)Math.Atan2(y, x); }
	public static float Ceil(float v){ return (float)Math.Ceiling(v); }
	public static float Floor(float v){ return (float)Math.Floor(v); }
	public static float Round(float v){ return (float)Math.Round(v, MidpointRounding.ToEven); }
	public static float Clamp(float v, float min, float max){ return v < min ? min : v > max ? max : v; }
	public static int Clamp(int v, int min, int max){ return v < min ? min : v > max ? max : v; }
	public static int Max(int a, int b){ return Math.Max(a, b); }
	public static float Clamp01(float v){ return Clamp(v, 0, 1); }
	public static float Lerp(float a, float b, float t){ return a + (b - a) * Clamp01(t); }
}

public struct Color {
	public float r, g, b, a;
	public Color(float r, float g, float b, float a){ this.r = r; this.g = g; this.b = b; this.a = a; }
	public Color(float r, float g, float b){ this.r = r; this.g = g; this.b = b; a = 1; }
	public static Color white => new Color(1, 1, 1, 1);
	public static Color black => new Color(0, 0, 0, 1);
	public static Color red => new Color(1, 0, 0, 1);
	public static Color blue => new Color(0, 0, 1, 1);
	public static Color clear => new Color(0, 0, 0, 0);
	public static Color Lerp(Color a, Color b, float t){
		t = Mathf.Clamp01(t);
		return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
	}
	public static Color operator *(Color c, float d){ return new Color(c.r * d, c.g * d, c.b * d, c.a * d); }
	/// <summary>
	/// This is exact equality of each component. Unity compares colours as Vector4 with an epsilon,
	/// so two colours that differ only by float rounding are unequal here but equal in Unity.
	/// </summary>
	public static bool operator ==(Color x, Color y){ return x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a; }
	public static bool operator !=(Color x, Color y){ return !(x == y); }
	public override bool Equals(object o){ return o is Color c && c == this; }
	public override int GetHashCode(){ return r.GetHashCode() ^ g.GetHashCode() ^ b.GetHashCode() ^ a.GetHashCode(); }
	public override string ToString(){ return $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})"; }
}

public struct Rect {
	public float x, y, width, height;
	public Rect(float x, float y, float width, float height){ this.x = x; this.y = y; this.width = width; this.height = height; }
	public Vector2 center => new Vector2(x + width / 2, y + height / 2);
	public override string ToString(){ return $"(x:{x:F2}, y:{y:F2}, width:{width:F2}, height:{height:F2})"; }
}

// column-major 4x4, as GUI.matrix uses it
public struct Matrix4x4 {
	/// <summary>
	/// This is an array held by reference inside a struct, so copies of a Matrix4x4 share it, and
	/// writing an element through one copy changes the others. In Unity the matrix is made of value
	/// fields, so copies are independent.
	/// </summary>
	public float[] m;
	public static Matrix4x4 identity { get { var r = new Matrix4x4 { m = new float[16] }; r.m[0] = r.m[5] = r.m[10] = r.m[15] = 1; return r; } }
	/// <summary>
	/// A default Matrix4x4, whose m is null, reads as identity through this indexer in this stub.
	/// Unity's default matrix is all zeros.
	/// </summary>
	public float this[int row, int col] { get { return (m ?? identity.m)[row + col * 4]; } set { if (m == null) m = identity.m; m[row + col * 4] = value; } }
	public static Matrix4x4 operator *(Matrix4x4 a, Matrix4x4 b){
		var r = new Matrix4x4 { m = new float[16] };
		for (int i = 0; i < 4; i++) for (int j = 0; j < 4; j++){
			float s = 0;
			for (int k = 0; k < 4; k++) s += a[i, k] * b[k, j];
			r[i, j] = s;
		}
		return r;
	}
	public static Matrix4x4 TRS(Vector3 t, Quaternion q, Vector3 s){
		var r = identity;
		Vector3 cx = q * new Vector3(s.x, 0, 0), cy = q * new Vector3(0, s.y, 0), cz = q * new Vector3(0, 0, s.z);
		r[0, 0] = cx.x; r[1, 0] = cx.y; r[2, 0] = cx.z;
		r[0, 1] = cy.x; r[1, 1] = cy.y; r[2, 1] = cy.z;
		r[0, 2] = cz.x; r[1, 2] = cz.y; r[2, 2] = cz.z;
		r[0, 3] = t.x; r[1, 3] = t.y; r[2, 3] = t.z;
		return r;
	}
	public Vector3 MultiplyPoint(Vector3 p){
		return new Vector3(this[0, 0] * p.x + this[0, 1] * p.y + this[0, 2] * p.z + this[0, 3],
			this[1, 0] * p.x + this[1, 1] * p.y + this[1, 2] * p.z + this[1, 3],
			this[2, 0] * p.x + this[2, 1] * p.y + this[2, 2] * p.z + this[2, 3]);
	}
}

public struct LayerMask {
	public int value;
	public static implicit operator int(LayerMask m){ return m.value; }
	public static implicit operator LayerMask(int v){ return new LayerMask { value = v }; }
}

public static class Random {
	/// <summary>
	/// The generator starts from the fixed seed 0, so every run draws the same sequence until
	/// InitState is called. Unity seeds its generator afresh at startup.
	/// </summary>
	static System.Random rng = new System.Random(0);
	public static void InitState(int seed){ rng = new System.Random(seed); }
	// both ends included
	public static float value => (float)(rng.Next(0, 16777217) / 16777216.0);
	public static float Range(float min, float max){ return min + (max - min) * value; }
	public static int Range(int min, int max){ return max == min ? min : max > min ? rng.Next(min, max) : rng.Next(max + 1, min + 1); }
}
}
