/*
 * Drives localScale each frame in one of three modes. Sine takes priority, then Randomize, then a
 * timed tween from StartScale to EndScale. The tween's clock and the base scale for Randomize are
 * both taken in Awake.
 */
using System;
using UnityEngine;

[AddComponentMenu("Custom/Scaler")]
public class Scaler : MonoBehaviour
{
	private void Awake()
	{
		this._Transform = base.transform;
		this.OriginalScale = base.transform.localScale;
		this.StartTime = Time.time;
	}

	private void Update()
	{
		if (this.Sine)
		{
			// The absolute sine runs from 0 up to 1 and back, so the scale goes StartScale,
			// EndScale, StartScale every pi over Frequency seconds.
			this.tempTime = Mathf.Abs(Mathf.Sin(Time.time * this.Frequency));
			this._Transform.localScale = Vector3.Lerp(this.StartScale, this.EndScale, this.tempTime);
			return;
		}
		if (this.Randomize)
		{
			if (this.Uniform)
			{
				// Offsets from the scale the object had at Awake, not from StartScale.
				this._Transform.localScale = this.OriginalScale + SmoothRandom.Get(this.Speed) * this.Range;
				return;
			}
			this._Transform.localScale = this.OriginalScale + Vector3.Scale(SmoothRandom.GetVector3(this.Speed), this.Range);
			return;
		}
		else
		{
			// Fraction of Duration since Awake, held at 1 afterwards: with Duration 2, one second
			// in gives 0.5.
			this.tempTime = Mathf.Clamp((Time.time - this.StartTime) / this.Duration, 0f, 1f);
			if (this.TangentType == Scaler.Tangents.Linear)
			{
				this._Transform.localScale = Vector3.Lerp(this.StartScale, this.EndScale, this.tempTime);
			}
			if (this.TangentType == Scaler.Tangents.Flat)
			{
				this._Transform.localScale = new Vector3(MathUtils.Hermite(this.StartScale.x, this.EndScale.x, this.tempTime), MathUtils.Hermite(this.StartScale.y, this.EndScale.y, this.tempTime), MathUtils.Hermite(this.StartScale.z, this.EndScale.z, this.tempTime));
			}
			// EaseIn uses Coserp, which starts slow; EaseOut uses Sinerp, which ends slow.
			if (this.TangentType == Scaler.Tangents.EaseIn)
			{
				this._Transform.localScale = new Vector3(MathUtils.Coserp(this.StartScale.x, this.EndScale.x, this.tempTime), MathUtils.Coserp(this.StartScale.y, this.EndScale.y, this.tempTime), MathUtils.Coserp(this.StartScale.z, this.EndScale.z, this.tempTime));
			}
			if (this.TangentType == Scaler.Tangents.EaseOut)
			{
				this._Transform.localScale = new Vector3(MathUtils.Sinerp(this.StartScale.x, this.EndScale.x, this.tempTime), MathUtils.Sinerp(this.StartScale.y, this.EndScale.y, this.tempTime), MathUtils.Sinerp(this.StartScale.z, this.EndScale.z, this.tempTime));
				return;
			}
			return;
		}
	}

	public Vector3 StartScale;

	public Vector3 EndScale;

	public Scaler.Tangents TangentType;

	public float Duration = 1f;

	public bool Sine;

	public float Frequency = 1f;

	public bool Randomize;

	public bool Uniform;

	public float Speed = 1f;

	public Vector3 Range = new Vector3(1f, 1f, 1f);

	private float StartTime;

	private float tempScale;

	private Transform _Transform;

	private Vector3 OriginalScale;

	private float tempTime;

	private Perlin noise;

	public enum Tangents
	{
		Linear,
		Flat,
		EaseOut,
		EaseIn
	}
}
