/*
 * Drives local rotation each frame in one of three modes, with Sine taking priority, then
 * Randomize, then continuous spinning; the first two work from the Euler angles the object had at
 * Awake.
 */
using System;
using UnityEngine;

[AddComponentMenu("Custom/Spinner")]
public class Spinner : MonoBehaviour
{
	private void Awake()
	{
		this._Transform = base.transform;
		this.OriginalRotation = base.transform.localEulerAngles;
	}

	private void Update()
	{
		if (this.Sine)
		{
			this.tempRotation = Mathf.Sin(Time.time * this.Frequency);
			// Swings each axis by plus or minus half of Spin around the original angles.
			this._Transform.localEulerAngles = this.tempRotation * (this.Spin * 0.5f) + this.OriginalRotation;
			return;
		}
		if (this.Randomize)
		{
			if (this.Uniform)
			{
				this._Transform.localEulerAngles = this.OriginalRotation + SmoothRandom.Get(this.Speed) * this.Range;
				return;
			}
			this._Transform.localEulerAngles = this.OriginalRotation + Vector3.Scale(SmoothRandom.GetVector3(this.Speed), this.Range);
			return;
		}
		else
		{
			// Turns Spin degrees per second on each axis, multiplied by Duration, so Duration 2
			// doubles the rate.
			this._Transform.Rotate(this.Spin.x * Time.deltaTime * this.Duration, this.Spin.y * Time.deltaTime * this.Duration, this.Spin.z * Time.deltaTime * this.Duration);
			return;
		}
	}

	public Vector3 Spin;

	public float Duration = 1f;

	public bool Sine;

	public float Frequency = 1f;

	public bool Randomize;

	public bool Uniform;

	public float Speed = 1f;

	public Vector3 Range = new Vector3(1f, 1f, 1f);

	private float tempRotation;

	private Transform _Transform;

	private Vector3 OriginalRotation;

	private Perlin noise;
}
