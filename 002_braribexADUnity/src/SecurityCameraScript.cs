/*
 * Turns the camera about its vertical axis toward the player and swaps the blinker material while
 * the player is in sight. Update first picks up the player's transform as Target, then on later
 * frames calls FacePoint, which sets TargetInSight; UpdateMaterial then reads that flag. Target is
 * set only once, so the camera keeps that transform from then on.
 */
using UnityEngine;

public class SecurityCameraScript : MonoBehaviour
{
	private void Start()
	{
		this.CachedTransform = base.transform;
	}

	private void Update()
	{
		if (this.Target != null)
		{
			// When Target was only just picked up, facing begins on the next frame.
			this.FacePoint(this.Target.position);
		}
		else if (csGameManager.Player != null)
		{
			this.Target = csGameManager.Player.CachedTransform;
		}
		this.UpdateMaterial();
	}

	/// <summary>
	/// Assigns a material only when the lit state changes, not on every frame.
	/// </summary>
	private void UpdateMaterial()
	{
		if (this.TargetInSight)
		{
			if (!this.isLit)
			{
				this.isLit = true;
				this.BlinkerRenderer.material = this.OnMat;
			}
		}
		else if (this.isLit)
		{
			this.isLit = false;
			this.BlinkerRenderer.material = this.OffMat;
		}
	}

	/// <summary>
	/// Target counts as seen only when it is within 30 units (900 is 30 squared) and the clamped
	/// yaw is inside the allowed arc.
	/// </summary>
	private void FacePoint(Vector3 thePosition)
	{
		this.TargetInSight = true;
		float distanceSquared = (this.CachedTransform.position - this.Target.position).sqrMagnitude;
		if (distanceSquared > 900f)
		{
			this.TargetInSight = false;
			return;
		}
		Vector3 direction = thePosition - this.CachedTransform.position;
		// Flattening keeps the turn to yaw only, so a target above or below does not tilt the
		// camera.
		direction.y = 0f;
		if (direction == Vector3.zero)
		{
			return;
		}
		// Eases a fraction of the remaining turn each frame: with Speed 1 at 60 fps, about 1.7
		// percent.
		this.CachedTransform.rotation = Quaternion.Slerp(this.CachedTransform.rotation, Quaternion.LookRotation(direction), this.Speed * Time.deltaTime);
		this.CachedTransform.eulerAngles = new Vector3(0f, this.CachedTransform.eulerAngles.y, 0f);
		// localEulerAngles.y is in 0 to 360, so the allowed arc is 0 to 75 plus 285 to 360, which
		// is 75 degrees either side of the parent's forward.
		float yaw = this.CachedTransform.localEulerAngles.y;
		if (yaw > 75f && yaw < 285f)
		{
			this.TargetInSight = false;
			// Snaps to the nearer limit: yaw 100 is 25 from 75 and 185 from 285, so it becomes 75.
			yaw = ((Mathf.Abs(75f - yaw) <= Mathf.Abs(285f - yaw)) ? 75f : 285f);
			this.CachedTransform.localEulerAngles = new Vector3(0f, yaw, 0f);
		}
	}

	private Transform Target;

	private Transform CachedTransform;

	private bool TargetInSight;

	private bool isLit;

	public Renderer BlinkerRenderer;

	public Material OnMat;

	public Material OffMat;

	/// <summary>
	/// Turn rate, used as the Slerp factor per second.
	/// </summary>
	private float Speed = 1f;
}
