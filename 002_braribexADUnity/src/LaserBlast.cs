/*
 * A homing shot that moves toward Target plus PositionalOffset at Speed units per second. It turns
 * only around the vertical axis. It spawns BlastPrefab both when it starts and when it is
 * destroyed, and it destroys itself when it arrives or when Target is gone.
 */
using UnityEngine;

public class LaserBlast : MonoBehaviour
{
	public GameObject BlastPrefab;
	public Transform CachedTransform;
	
	[HideInInspector]
	public Transform Target;
	
	public float Speed = 1f;

	void Start ()
	{
		Instantiate( BlastPrefab, CachedTransform.position, CachedTransform.rotation);
	}
	
	void Update ()
	{
		if ( Target != null )
		{
			FacePoint(Target.position);
			CachedTransform.position = Vector3.MoveTowards( CachedTransform.position, Target.position + PositionalOffset, Speed * Time.deltaTime );
			float aDistance = (CachedTransform.position - ( Target.position + PositionalOffset )).sqrMagnitude;
			
			// A squared distance is compared with the step length. At Speed 10 and a 0.02 s frame,
			// that is under 0.2, so within about 0.45 units.
			if ( aDistance < Speed * Time.deltaTime )
			{
				Destroy( gameObject );
			}

		} else
			Destroy( gameObject );
	}

	public Vector3 RotationalOffset;
	public Vector3 PositionalOffset;
	
	bool isQuitting;
	
	void OnApplicationQuit()
	{
		isQuitting = true;
	}
	
	void OnDestroy()
	{
		if ( isQuitting || !gameObject.scene.isLoaded )
			return;
		Instantiate( BlastPrefab, CachedTransform.position, CachedTransform.rotation);
	}
	
	void FacePoint( Vector3 thePosition ) {
		Vector3 direction = thePosition - CachedTransform.position;
		// Zeroing the height keeps the turn horizontal. RotationalOffset x and z replace the pitch
		// and roll outright, while y is added to the yaw.
		direction.y = 0;
		if (direction != Vector3.zero)
		{
			CachedTransform.rotation = Quaternion.LookRotation(direction);
			CachedTransform.eulerAngles = new Vector3(RotationalOffset.x, CachedTransform.eulerAngles.y  + RotationalOffset.y, RotationalOffset.z);
		}
	}
}
