/*
 * Gives smoothly changing pseudo-random values driven by Time.time, drawn from one shared
 * FractalNoise.
 */
using UnityEngine;

public class SmoothRandom
{
	public static Vector3 GetVector3(float speed)
	{
		float time = Time.time * 0.01f * speed;
		// All three axes use the same time and differ only in the constant argument passed.
		return new Vector3(SmoothRandom.Get().HybridMultifractal(time, 15.73f, 0.58f), SmoothRandom.Get().HybridMultifractal(time, 63.94f, 0.58f), SmoothRandom.Get().HybridMultifractal(time, 0.2f, 0.58f));
	}

	public static float Get(float speed)
	{
		float time = Time.time * 0.01f * speed;
		// Time is scaled by 0.01 twice here, so for the same speed this value changes 100 times
		// slower than GetVector3's.
		float scaledTime = time * 0.01f;
		return SmoothRandom.Get().HybridMultifractal(scaledTime, 15.7f, 0.65f);
	}

	/// <summary>
	/// Creates the shared noise on first use; all callers then share that one object.
	/// </summary>
	private static FractalNoise Get()
	{
		if (SmoothRandom.s_Noise == null)
		{
			SmoothRandom.s_Noise = new FractalNoise(1.27f, 2.04f, 8.36f);
		}
		return SmoothRandom.s_Noise;
	}

	private static FractalNoise s_Noise;
}
