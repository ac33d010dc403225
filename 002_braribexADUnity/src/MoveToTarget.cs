/*
 * Moves and turns an object toward Target every frame and reports through overridable hooks:
 * OnInitialized at Start, OnMove after each step, and OnTargetReached on arrival or whenever
 * Target is null. The default OnTargetReached destroys the GameObject.
 */
using UnityEngine;


public class MoveToTarget : MonoBehaviour {

    public Transform Target;
    /// <summary>
    /// Must be assigned before the first Update, because both moving and facing read and write it.
    /// </summary>
    public Transform CachedTransform;

    public Vector3 RotationalOffset;
    public Vector3 PositionalOffset;
    public float Speed = 1f;

    #region Unity Messages
    void Start()
    {
        OnInitialized();
    }

    void Update () {

        // The only reason we'd want to do this
        if( Target != null)
        {
            // Face the target
            FacePoint(Target.position);

            // Move towards the target.
            CachedTransform.position = Vector3.MoveTowards(CachedTransform.position, Target.position + PositionalOffset, Speed * Time.deltaTime);
            OnMove();

            // Check to see if we reached the target
            if( (CachedTransform.position - (Target.position + PositionalOffset)).sqrMagnitude < 1f)
            {
                OnTargetReached();
            }

        }else
        {
            // If nulled, then shit just stops moving.
            OnTargetReached();
        }
    }
    #endregion


    #region Events 
    public virtual void OnInitialized()
    {

    }

    public virtual void OnMove()
    {

    }
    
    public virtual void OnTargetReached()
    {
        Debug.Log("FUCCKKKKK!!!");
        Destroy(gameObject);
    }
    #endregion


    #region Helpers
    public void FacePoint( Vector3 thePosition ){
		
		Vector3 direction = thePosition - CachedTransform.position;
		direction.y = 0;
		
		if(direction != Vector3.zero){
			
			// LookRotation on the flattened direction sets yaw only. The next line then sets pitch
			// and roll to RotationalOffset.x and z outright and adds RotationalOffset.y to the
			// yaw.
			CachedTransform.rotation = Quaternion.LookRotation(direction);
			CachedTransform.eulerAngles = new Vector3(RotationalOffset.x, CachedTransform.eulerAngles.y + RotationalOffset.y, RotationalOffset.z);
		}
	}
    #endregion
}
