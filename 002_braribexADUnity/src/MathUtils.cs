/*
 * Vector and interpolation helpers; all of the interpolators take value as a 0 to 1 fraction.
 */
using System;
using UnityEngine;

public static class MathUtils
{
	public static float Distance(Vector3 source, Vector3 target)
	{
		return Mathf.Sqrt((source.x - target.x) * (source.x - target.x) + (source.y - target.y) * (source.y - target.y) + (source.z - target.z) * (source.z - target.z));
	}

	public static float VectorLengthSquared(Vector3 v)
	{
		return v.x * v.x + v.y * v.y + v.z * v.z;
	}

	public static float DotProduct(Vector3 v1, Vector3 v2)
	{
		return v1.x * v2.x + v1.y * v2.y + v1.z * v2.z;
	}

	public static float DotProduct2D(Vector2 v1, Vector2 v2)
	{
		return v1.x * v2.x + v1.y * v2.y;
	}

	/// <summary>
	/// Scales the vector so its length equals its largest absolute component: (3, 4, 0) has length
	/// 5 and becomes (2.4, 3.2, 0).
	/// </summary>
	public static Vector3 Sphericize(Vector3 v)
	{
		float absX = Mathf.Abs(v.x);
		float absY = Mathf.Abs(v.y);
		float absZ = Mathf.Abs(v.z);
		float maxComponent = Mathf.Max(absX, Mathf.Max(absY, absZ));
		return v.normalized * maxComponent;
	}

	public static Vector3 MultiplyVector3(Vector3 vector1, Vector3 vector2)
	{
		return new Vector3(vector1.x * vector2.x, vector1.y * vector2.y, vector1.z * vector2.z);
	}

	/// <summary>
	/// Rotates point by angle in radians about an axis through the origin; the terms equal the
	/// standard axis-angle formula only when vector has length 1.
	/// </summary>
	public static Vector3 RotatePointAroundVector(Vector3 point, Vector3 vector, float angle)
	{
		float xx = point.x * vector.x;
		float yx = point.y * vector.x;
		float zx = point.z * vector.x;
		float xy = point.x * vector.y;
		float yy = point.y * vector.y;
		float zy = point.z * vector.y;
		float xz = point.x * vector.z;
		float yz = point.y * vector.z;
		float zz = point.z * vector.z;
		float sin = Mathf.Sin(angle);
		float cos = Mathf.Cos(angle);
		Vector3 result = Vector3.zero;
		result.x = vector.x * (xx + yy + zz) + (point.x * (vector.y * vector.y + vector.z * vector.z) - vector.x * (yy + zz)) * cos + (-yz + zy) * sin;
		result.y = vector.y * (xx + yy + zz) + (point.y * (vector.x * vector.x + vector.z * vector.z) - vector.y * (xx + zz)) * cos + (xz - zx) * sin;
		result.z = vector.z * (xx + yy + zz) + (point.z * (vector.x * vector.x + vector.y * vector.y) - vector.z * (xx + yy)) * cos + (-xy + yx) * sin;
		return result;
	}

	/// <summary>
	/// Eases with 3t squared minus 2t cubed: t 0.25 gives 0.15625 of the way, and t 0.5 gives half.
	/// </summary>
	public static float Hermite(float start, float end, float value)
	{
		return Mathf.Lerp(start, end, value * value * (3f - 2f * value));
	}

	/// <summary>
	/// Quarter sine curve: fast at first, then slowing to the end.
	/// </summary>
	public static float Sinerp(float start, float end, float value)
	{
		return Mathf.Lerp(start, end, Mathf.Sin(value * 3.1415927f * 0.5f));
	}

	/// <summary>
	/// One minus a quarter cosine: slow at first, then speeding up.
	/// </summary>
	public static float Coserp(float start, float end, float value)
	{
		return Mathf.Lerp(start, end, 1f - Mathf.Cos(value * 3.1415927f * 0.5f));
	}

	/// <summary>
	/// Overshoots and settles back; value is clamped first, and 0 gives start while 1 gives exactly
	/// end.
	/// </summary>
	public static float Berp(float start, float end, float value)
	{
		value = Mathf.Clamp01(value);
		value = (Mathf.Sin(value * 3.1415927f * (0.2f + 2.5f * value * value * value)) * Mathf.Pow(1f - value, 2.2f) + value) * (1f + 1.2f * (1f - value));
		return start + (end - start) * value;
	}

	/// <summary>
	/// Maps x, clamped into min to max, onto the same 3t squared minus 2t cubed curve that Hermite
	/// uses.
	/// </summary>
	public static float SmoothStep(float x, float min, float max)
	{
		x = Mathf.Clamp(x, min, max);
		float t1 = (x - min) / (max - min);
		float t2 = (x - min) / (max - min);
		return -2f * t1 * t1 * t1 + 3f * t2 * t2;
	}

	/// <summary>
	/// Not clamped, so a value outside 0 to 1 extrapolates past start or end.
	/// </summary>
	public static float Lerp(float start, float end, float value)
	{
		return (1f - value) * start + value * end;
	}

	/// <summary>
	/// Projects point onto the infinite line through the two ends; since direction has unit length,
	/// the divisor is 1.
	/// </summary>
	public static Vector3 NearestPoint(Vector3 lineStart, Vector3 lineEnd, Vector3 point)
	{
		Vector3 direction = Vector3.Normalize(lineEnd - lineStart);
		float distance = Vector3.Dot(point - lineStart, direction) / Vector3.Dot(direction, direction);
		return lineStart + distance * direction;
	}

	public static Vector3 NearestPointStrict(Vector3 lineStart, Vector3 lineEnd, Vector3 point)
	{
		Vector3 line = lineEnd - lineStart;
		Vector3 direction = Vector3.Normalize(line);
		float distance = Vector3.Dot(point - lineStart, direction) / Vector3.Dot(direction, direction);
		// Clamping the distance to the segment length keeps the result between lineStart and
		// lineEnd.
		return lineStart + Mathf.Clamp(distance, 0f, Vector3.Magnitude(line)) * direction;
	}

	/// <summary>
	/// Absolute sine wave whose height falls linearly to zero at x = 1.
	/// </summary>
	public static float Bounce(float x)
	{
		return Mathf.Abs(Mathf.Sin(6.28f * (x + 1f) * (x + 1f)) * (1f - x));
	}

	public static bool Approx(float val, float about, float range)
	{
		return Mathf.Abs(val - about) < range;
	}

	/// <summary>
	/// Compares squared lengths, which avoids a square root.
	/// </summary>
	public static bool Approx(Vector3 val, Vector3 about, float range)
	{
		return (val - about).sqrMagnitude < range * range;
	}

	/// <summary>
	/// Interpolates angles in degrees the short way across 0 and 360: start 350, end 10, value 0.5
	/// gives 360, which is not wrapped back into range.
	/// </summary>
	public static float Clerp(float start, float end, float value)
	{
		float min = 0f;
		float max = 360f;
		float half = Mathf.Abs((max - min) / 2f);
		float result = 0f;
		float difference = 0f;
		if (end - start < -half)
		{
			difference = (max - start + end) * value;
			result = start + difference;
		}
		else if (end - start > half)
		{
			difference = -(max - end + start) * value;
			result = start + difference;
		}
		else
		{
			result = start + (end - start) * value;
		}
		return result;
	}
}
