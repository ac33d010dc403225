/*
 * Drives a follow camera whose position is the target plus a scaled offset and whose pitch eases
 * toward a tilt value. Update turns pinch and scroll input into a clamped TargetZoom and derives
 * TargetTilt and TargetOffset from it. It stores all three on csGameManager and eases zoom, offset
 * and tilt toward them; LateUpdate then moves and pitches the transform. The Animate methods set
 * AnimatedCamera, which suspends input, clamping and (outside chapter 5) offset easing so that a
 * scripted close-up holds.
 */
using UnityEngine;
using System.Collections;

public class CameraController : MonoBehaviour 
{
	private enum Orientations
	{
		UP = 0,
		DOWN = 1,
	}
	
	public Transform target; 			// The target the camera is following. 
	public float zoom = 0.0f; 			// The lower the value the more zoomed in camera will be. 
	
	public Vector3 offset = new Vector3( 0, 15, -8 );
	
	public Vector3 tilt = new Vector3();
		
	private Orientations LastOrientation;
	private Transform CachedTransform;
	
	public Vector3 baseOffset_Normal = new Vector3( 0, 25, 0 );
	public Vector3 baseOffset_VR = new Vector3( 0, 25, -20 );
	
	public Vector3 baseTilt_Normal;
	
	public Vector3 baseTilt_VR = new Vector3();	
	
	private Vector3 BaseOffset = new Vector3();
	private Vector3 BaseTilt = new Vector3();	
	private Vector3 TargetOffset = new Vector3();
	private Vector3 TargetTilt = new Vector3();	
	private float TargetZoom = 2.0f;
	
	private float zoomSpeed = 3.0f;
	
	private bool AnimatedCamera = false;
	
	private Collider cachedLevelCollider;
	
	void Awake() 
	{	
		BaseTilt = new Vector3( 0, 0, 0 );
		// Start uses this as the starting offset outside chapter 5; Update then eases offset
		// toward TargetOffset.
		BaseOffset = new Vector3( 0, 25, -8 );
	
		CachedTransform = transform;
		CachedTransform.localEulerAngles = BaseTilt;
		
	}
	
	void Start()
	{
		if( xmGameData.selectChapterNum == 5 )	// Remix Inner Sanctum Crystal Chasm Has Different Camera
		{
			offset = new Vector3( 0, 6, -8 );		
			Camera.main.farClipPlane = 10000.0f;
		}
		else
		{
			offset = BaseOffset;
		}
		
		// Restores the zoom, offset and tilt targets that Update last wrote to csGameManager, so
		// these settings carry over instead of resetting.
		TargetZoom = csGameManager.LastZoomLevel;
		TargetOffset = csGameManager.LastOffsetLevel;
		TargetTilt = csGameManager.LastTiltLevel;
		
		CachedTransform.position = new Vector3( 0, 0, 0 );
		
		csGameManager.CameraController = this;		
	}
	
	public void SetTarget( Transform t )
	{
		target = t;	
	}
	
	void Update()
	{
		if( !AnimatedCamera && csGameManager.GameplayActive )
		{
			// Multitouch pinch zoom
			if(Input.touchCount > 1)
			{
				// Store both touches.
			    Touch touchZero = Input.GetTouch(0);
			    Touch touchOne = Input.GetTouch(1);
			
			    Vector2 touchZeroPrevPos = touchZero.position;
			    Vector2 touchOnePrevPos = touchOne.position;
			
			    // Find the magnitude of the vector (the distance) between the touches in each frame.
			    Vector2 vecNew = touchZeroPrevPos - touchOnePrevPos;
				// Each finger's previous position is rebuilt by subtracting its deltaPosition. If
				// the fingers spread from 100 to 200 pixels apart, zoomDelta is 40000 − 10000 =
				// 30000, which lowers TargetZoom by 0.09 (0.15 in chapter 5) and zooms in.
				Vector2 vecOld = touchZeroPrevPos - touchZero.deltaPosition - (touchOnePrevPos - touchOne.deltaPosition);
				
				// Subtract vecOld from vecNew.
			    float zoomDelta = vecNew.sqrMagnitude - vecOld.sqrMagnitude;
	
				if( xmGameData.selectChapterNum == 5 )
					TargetZoom -= zoomDelta * 0.000005f;
				else
			   		TargetZoom -= zoomDelta * 0.000003f;
			}
			
			// Mouse scroll wheel zoom
			if( Input.GetAxis( "Mouse ScrollWheel") != 0 )
			{
				TargetZoom -= Input.GetAxis( "Mouse ScrollWheel" );
			}
		}

		if( xmGameData.selectChapterNum == 5 )	// Remix Inner Sanctum Crystal Chasm (Zoomed Way Out)
		{
			if( TargetZoom < 0.8f ) 	TargetZoom = 0.8f;
			if( TargetZoom > 3.2f ) 	TargetZoom = 3.2f; 
			
			if( TargetZoom <= 3.2f ) 	
			{
				// tempZoom runs from −1.2 to 1.2, so the pitch spans 32 to 68 degrees and offset z
				// spans −12.8 to −3.2. At TargetZoom 2 they are 50 and −8.
				float tempZoom = TargetZoom - 2.0f;
				
				TargetTilt = new Vector3( 50.0f + ( 15.0f * tempZoom ), 0, 0 );
				TargetOffset = new Vector3( 0, 10, -8 + ( 4.0f * tempZoom ) );	
			}
		}
		else if( !AnimatedCamera )
		{
			// This block is skipped while AnimatedCamera is set, which lets the scripted 1.5 and
			// 1.7 targets stay below the 2.0 minimum.
			if( TargetZoom < 2.0f ) 	TargetZoom = 2.0f;
			if( TargetZoom > 5.0f ) 	TargetZoom = 5.0f; 
			
			// Between 3 and 5, tilt and offset keep the values set when zoom was last at or below
			// 3, so only the camera distance changes. At TargetZoom 2.5, tempZoom is 0.5, pitch is
			// 14.5 and offset z is baseOffset_VR.z + 3.5 (−16.5 with the default −20).
			if( TargetZoom <= 3.0f ) 	
			{
				float tempZoom = TargetZoom - 2.0f;
				
				if( tempZoom > 1.0f ) tempZoom = 1.0f;
				
				TargetTilt = new Vector3( 29.0f * ( tempZoom ), 0, -50 );
				TargetOffset = new Vector3( baseOffset_VR.x, baseOffset_VR.y, baseOffset_VR.z + ( 7 * tempZoom ) );	
			}
		}
		
		csGameManager.LastZoomLevel = TargetZoom;
		csGameManager.LastOffsetLevel = TargetOffset;
		csGameManager.LastTiltLevel = TargetTilt;
		
		// Exponential easing: each frame closes deltaTime × 5 of the remaining gap, about 8% per
		// frame at 60 fps.
		zoom -= ( zoom - TargetZoom ) * Time.deltaTime * 5.0f;
		
		if( !AnimatedCamera || xmGameData.selectChapterNum == 5 )
			offset = Vector3.Slerp( offset, TargetOffset, Time.deltaTime * 5.0f );
		tilt = Vector3.Slerp( tilt, TargetTilt, Time.deltaTime * 5.0f );
		
	}

	void LateUpdate() 
	{
		// Early out if not playing. 
		if (!csGameManager.GameplayActive) 
			return;
		
		if( target != null )
		{
			if( !AnimatedCamera )
			{
				if( csGameManager.ActiveLineDrawer != null && csGameManager.ActiveLineDrawer.isDrawing )
				{
					// Time.deltaTime is scaled by timeScale, so multiplying by 1/timeScale gives
					// unscaled frame time and the follow speed holds while time is slowed during
					// drawing.
					zoomSpeed = (1.0f / Time.timeScale);	
				}
				else
				{
					zoomSpeed = 2.5f;
				}
			}
			
			CachedTransform.position = Vector3.Slerp( CachedTransform.position, target.position + offset * zoom, zoomSpeed * Time.deltaTime);
			
			// This overload only eases the pitch toward tilt.x and keeps the current yaw and roll.
			TurnTowardPoint(target.position, 2.5f, new Vector2(55, 65)); // Adjusted to look more like the GDD
			
		}
	}
	
	
	public void TurnTowardPoint( Vector3 thePosition, float speed )
	{
		Vector3 pos = thePosition - CachedTransform.position; // point to look at
		
		if( pos != Vector3.zero)
			CachedTransform.rotation = Quaternion.Slerp (CachedTransform.rotation, Quaternion.LookRotation( pos ),  speed * Time.deltaTime);
	}
	
	public void TurnTowardPoint( Vector3 thePosition, float speed, Vector2 limits )
	{
		CachedTransform.rotation = Quaternion.Slerp (CachedTransform.rotation, Quaternion.Euler(tilt.x, CachedTransform.localEulerAngles.y, CachedTransform.localEulerAngles.z),  speed * Time.deltaTime);
	}
	
	public void FacePoint( Vector3 thePosition )
	{
		Vector3 pos = thePosition - CachedTransform.position; // point to look at
		
		if( pos != Vector3.zero)
			CachedTransform.rotation = Quaternion.LookRotation( pos );
	}
	
	public void AnimateTriforceZoom()
	{
		AnimatedCamera = true;
		
		offset = new Vector3( 0, 5, -8 );
		TargetZoom = 1.5f;
	}
	
	public void AnimateZoomToCritter( float time )
	{
		AnimatedCamera = true;
		
		StartCoroutine( AnimateZoomToCritterLoop( time, zoomSpeed, false ) );
	}
	
	public void AnimateZoomToCritter( float time, float speed )
	{
		AnimatedCamera = true;
		
		StartCoroutine( AnimateZoomToCritterLoop( time, speed, true ) );
		
	}
	
	IEnumerator AnimateZoomToCritterLoop( float time, float speed, bool resetRate )
	{		
		float spd = zoomSpeed;
		// The previous speed, offset and target zoom are saved here and restored after the wait.
		// LateUpdate leaves zoomSpeed alone while AnimatedCamera is true, so the passed speed
		// applies for the whole close-up.
		zoomSpeed = speed;
		
		Vector3 tempOffset = new Vector3( offset.x, offset.y, offset.z );
		float tempTargetZoom = TargetZoom;
		
		offset = new Vector3( 0, 5, -8 );
		TargetZoom = 1.7f;

		// The wait uses scaled time, so a slowed timeScale lengthens the close-up.
		yield return new WaitForSeconds( time );

		offset = new Vector3( tempOffset.x, tempOffset.y, tempOffset.z );
		TargetZoom = tempTargetZoom;
		
		zoomSpeed = spd; 
		
		AnimatedCamera = false;
	}
}
