/*
 * A homing shot like LaserBlast, but it faces the target fully in 3D. BlastPrefab is spawned at
 * start and on destruction, and the shot removes itself when it is within reach of Target plus
 * PositionalOffset or when Target is null.
 */
using UnityEngine;

public class LaserBlastIntro : MonoBehaviour
{
	public GameObject BlastPrefab;
	public Transform CachedTransform;

	public Vector3 RotationalOffset;
	public Vector3 PositionalOffset;
	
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
			
			// The squared remaining distance is compared with this frame's step. For example,
			// Speed 5 at 0.02 s gives 0.1, so it finishes within about 0.32 units.
			if ( aDistance < Speed * Time.deltaTime )
			{
				Destroy( gameObject );
			}
			
		} else
            Destroy( gameObject );
	}
	
	void OnDestroy()
	{
		if ( !gameObject.scene.isLoaded )
			return;
        Instantiate(BlastPrefab, CachedTransform.position, CachedTransform.rotation);
	}
	
	void FacePoint( Vector3 thePosition ) {
		Vector3 direction = thePosition - CachedTransform.position;
		if (direction != Vector3.zero)
		{
			CachedTransform.rotation = Quaternion.LookRotation(direction);
			// All three RotationalOffset components are added to the look rotation, so pitch
			// follows the target too.
			CachedTransform.eulerAngles = new Vector3(CachedTransform.eulerAngles.x + RotationalOffset.x, CachedTransform.eulerAngles.y  + RotationalOffset.y, CachedTransform.eulerAngles.z + RotationalOffset.z);
		}
	}
}
