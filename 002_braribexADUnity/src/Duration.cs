/*
 * A span of real time that starts when it is made, for fades that run while the game is paused:
 * it counts Time.realtimeSinceStartup, so the time scale does not slow it.
 */
using UnityEngine;

public class Duration
{
	private float startTime;
	private float seconds;

	public Duration(float seconds)
	{
		this.seconds = seconds;
		startTime = Time.realtimeSinceStartup;
	}

	/// <summary>
	/// True once the span has passed.
	/// </summary>
	public bool IsDone()
	{
		return Time.realtimeSinceStartup - startTime >= seconds;
	}

	/// <summary>
	/// The part of the span that has passed, from 0 at the start to 1 at the end and after.
	/// </summary>
	public float Value01()
	{
		if (seconds <= 0f)
		{
			return 1f;
		}
		return Mathf.Clamp01((Time.realtimeSinceStartup - startTime) / seconds);
	}
}
