// Stand-in for the Interpolate utility script (global class Interpolate): the easing functions the
// callers name, an eased Vector3 sequence over a duration driven by Time.deltaTime, and a Catmull-Rom spline.
using System.Collections.Generic;
using UnityEngine;

public static class Interpolate
{
	public enum EaseType
	{
		Linear,
		EaseInQuad,
		EaseOutQuad,
		EaseInCubic,
		EaseOutCubic,
		EaseInOutCubic,
		EaseInOutSine
	}

	/// <summary>Value at elapsedTime of a move from start over distance that lasts duration.</summary>
	public delegate float Function(float start, float distance, float elapsedTime, float duration);

	public static Function Ease(EaseType type)
	{
		switch (type)
		{
			case EaseType.EaseInQuad: return EaseInQuad;
			case EaseType.EaseOutQuad: return EaseOutQuad;
			case EaseType.EaseInCubic: return EaseInCubic;
			case EaseType.EaseOutCubic: return EaseOutCubic;
			case EaseType.EaseInOutCubic: return EaseInOutCubic;
			case EaseType.EaseInOutSine: return EaseInOutSine;
			default: return Linear;
		}
	}

	static float Progress(float elapsedTime, float duration)
	{
		if (duration <= 0f)
			return 1f;
		return Mathf.Clamp01(elapsedTime / duration);
	}

	static float Linear(float start, float distance, float elapsedTime, float duration)
	{
		return start + distance * Progress(elapsedTime, duration);
	}

	static float EaseInQuad(float start, float distance, float elapsedTime, float duration)
	{
		float t = Progress(elapsedTime, duration);
		return start + distance * t * t;
	}

	static float EaseOutQuad(float start, float distance, float elapsedTime, float duration)
	{
		float t = Progress(elapsedTime, duration);
		return start + distance * t * (2f - t);
	}

	static float EaseInCubic(float start, float distance, float elapsedTime, float duration)
	{
		float t = Progress(elapsedTime, duration);
		return start + distance * t * t * t;
	}

	static float EaseOutCubic(float start, float distance, float elapsedTime, float duration)
	{
		float t = Progress(elapsedTime, duration) - 1f;
		return start + distance * (t * t * t + 1f);
	}

	static float EaseInOutCubic(float start, float distance, float elapsedTime, float duration)
	{
		float t = Progress(elapsedTime, duration) * 2f;
		if (t < 1f)
			return start + distance * 0.5f * t * t * t;
		t -= 2f;
		return start + distance * 0.5f * (t * t * t + 2f);
	}

	static float EaseInOutSine(float start, float distance, float elapsedTime, float duration)
	{
		float t = Progress(elapsedTime, duration);
		return start + distance * 0.5f * (1f - Mathf.Cos(Mathf.PI * t));
	}

	/// <summary>
	/// Each MoveNext advances by Time.deltaTime and gives the eased point; the sequence ends after the
	/// point at the full duration (which is end).
	/// </summary>
	public static IEnumerator<Vector3> NewEase(Function ease, Vector3 start, Vector3 end, float duration)
	{
		Vector3 distance = end - start;
		float elapsed = 0f;
		while (true)
		{
			elapsed = Mathf.Min(elapsed + Time.deltaTime, duration);
			yield return new Vector3(ease(start.x, distance.x, elapsed, duration),
			                         ease(start.y, distance.y, elapsed, duration),
			                         ease(start.z, distance.z, elapsed, duration));
			if (elapsed >= duration)
				yield break;
		}
	}

	/// <summary>
	/// Catmull-Rom spline through the nodes: the first node, then slices points per segment ending on
	/// each following node. With loop the last node joins back to the first.
	/// </summary>
	public static IEnumerable<Vector3> NewCatmullRom(Vector3[] nodes, int slices, bool loop)
	{
		if (nodes == null || nodes.Length == 0)
			yield break;
		int n = nodes.Length;
		yield return nodes[0];
		if (n < 2)
			yield break;
		if (slices < 1)
			slices = 1;
		int segments = loop ? n : n - 1;
		for (int i = 0; i < segments; i++)
		{
			Vector3 p0 = Node(nodes, i - 1, loop);
			Vector3 p1 = Node(nodes, i, loop);
			Vector3 p2 = Node(nodes, i + 1, loop);
			Vector3 p3 = Node(nodes, i + 2, loop);
			for (int step = 1; step <= slices; step++)
				yield return CatmullRom(p0, p1, p2, p3, (float)step / slices);
		}
	}

	static Vector3 Node(Vector3[] nodes, int i, bool loop)
	{
		int n = nodes.Length;
		if (loop)
			return nodes[((i % n) + n) % n];
		return nodes[Mathf.Clamp(i, 0, n - 1)];
	}

	static Vector3 CatmullRom(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t)
	{
		float t2 = t * t;
		float t3 = t2 * t;
		return 0.5f * ((2f * p1) + (p2 - p0) * t + (2f * p0 - 5f * p1 + 4f * p2 - p3) * t2 + (3f * p1 - p0 - 3f * p2 + p3) * t3);
	}
}
