/*
 * Holds one tween of a sprite's alpha, scale or screen offset and advances it on each Update of
 * the shared pump. A constructor fills the fields, registers OnEnterFrame with the pump and calls
 * Start, which snaps the sprite to the start value and runs the OnStart hook. OnEnterFrame then
 * eases from start to end using real time, which Time.timeScale does not affect. Subclasses
 * override OnStart and OnLoop to chain several segments, and OnStop takes the tick off the pump
 * when the tween ends, is finished early or has no sprite.
 */
using UnityEngine;


public class SelrolinGUIInterpolationInstance
{

	public int ID = 0;
	public Sprite obj = null;
	public Vector3 start = new Vector3(0, 0, 0);
	public Vector3 end = new Vector3(0, 0, 0);
	public float duration = 0;

	/// <summary>
	/// Counts finished segments when loop is true; the tween ends once this reaches maxIterations.
	/// </summary>
	public int iteration = 0;
	public int maxIterations = 0;
	public bool loop = false;

	public bool isActive = false;
	public float time = 0;
	/// <summary>
	/// Real-time moment the current segment began; time is measured from it.
	/// </summary>
	public float startTime = 0;

	public Interpolate.EaseType easeType = Interpolate.EaseType.Linear;

	public SelrolinGUIInterpolation.ModTypes modType = SelrolinGUIInterpolation.ModTypes.ALPHA;

	/// <summary>
	/// Sprite position captured by Start for position tweens; start and end are then offsets added
	/// to it.
	/// </summary>
	public Vector3 defaultStart = new Vector3(0, 0, 0);
	public Vector3 defaultEnd = new Vector3(0, 0, 0);

	public SelrolinGUIInterpolationInstance()
	{

	}

	public SelrolinGUIInterpolationInstance(int id, Sprite theSprite, SelrolinGUIInterpolation.ModTypes theModType, SelrolinGUIInterpolation.InterpolationTypes theInterpType, Vector3 theStart, Vector3 theEnd, float theDuration)
	{
		ID = id;
		obj = theSprite;
		modType = theModType;
		start = theStart;
		end = theEnd;
		duration = theDuration;
		time = 0f;
		startTime = Time.realtimeSinceStartup;
		
		// Interpolation types other than the three eased ones fall back to linear.
		switch(theInterpType)
		{
			case SelrolinGUIInterpolation.InterpolationTypes.EASEIN:
				easeType = Interpolate.EaseType.EaseInCubic;
			break;
			
			case SelrolinGUIInterpolation.InterpolationTypes.EASEOUT:
				easeType = Interpolate.EaseType.EaseOutCubic;
			break;
			
			case SelrolinGUIInterpolation.InterpolationTypes.EASEINOUT:
				easeType = Interpolate.EaseType.EaseInOutCubic;
			break;
			
			default:
			case SelrolinGUIInterpolation.InterpolationTypes.LINEAR:
				easeType = Interpolate.EaseType.Linear;
			break;
		}

		
		SelrolinGUIInterpolation.Pump.Register(OnEnterFrame, UpdateType.Update);
		
		Start();
		
	}
	
	public virtual void OnStart()
	{
	}
	
	public virtual void OnComplete()
	{
	}

	public virtual void OnLoop()
	{
	}
	
	/// <summary>
	/// An override must still take OnEnterFrame off the pump, or the tick keeps being called after
	/// the tween ends.
	/// </summary>
	public virtual void OnStop()
	{
		SelrolinGUIInterpolation.Pump.UnRegister(OnEnterFrame, UpdateType.Update);
	}



	public void Start()
	{
		if( obj != null )
		{
			isActive = true;

			// ALPHA and SCALE read only the x component. Every other mod type moves the sprite by
			// the x and y offsets.
			switch (modType)
			{
				case SelrolinGUIInterpolation.ModTypes.ALPHA:
					obj.Alpha = start.x;
				break;
				case SelrolinGUIInterpolation.ModTypes.SCALE:
					obj.Scale = start.x;
				break;
				default:
					defaultStart = new Vector3(obj.ScreenPosition.x, obj.ScreenPosition.y, 0);
					defaultEnd = new Vector3(obj.ScreenPosition.x, obj.ScreenPosition.y, 0);
					obj.ScreenPosition = new Rect(defaultStart.x + start.x, defaultStart.y + start.y, obj.ScreenPosition.width, obj.ScreenPosition.height);
				break;
			}

			OnStart();
		}
		else
		{
			OnStop();
		}
		
	}

	public void Pause()
	{
		isActive = false;
	}

	public void Play()
	{
		// Shifting startTime back by the elapsed time resumes where the tween paused. For example,
		// pausing at 0.3 s and playing at 10.0 s gives a startTime of 9.7.
		if( !isActive )
			startTime = Time.realtimeSinceStartup - time;
		isActive = true;
	}

	public void Rewind()
	{
		if( obj != null )
		{
			time = 0f;
			startTime = Time.realtimeSinceStartup;
			// Restarts the clock and the segment counter and puts the sprite back at the start
			// value. Playback continues only if isActive is still true.
			iteration = 0;


			switch (modType)
			{
				case SelrolinGUIInterpolation.ModTypes.ALPHA:
					obj.Alpha = start.x;
				break;
				case SelrolinGUIInterpolation.ModTypes.SCALE:
					obj.Scale = start.x;
				break;
				default:
					obj.ScreenPosition = new Rect(defaultStart.x + start.x, defaultStart.y + start.y, obj.ScreenPosition.width, obj.ScreenPosition.height);
				break;
			}


		}
		else
		{
			OnStop();
		}
		
	}

	public void Finish()
	{
		if( obj != null )
		{

			switch (modType)
			{
				case SelrolinGUIInterpolation.ModTypes.ALPHA:
					obj.Alpha = end.x;
				break;
				case SelrolinGUIInterpolation.ModTypes.SCALE:
					obj.Scale = end.x;
				break;
				default:
					obj.ScreenPosition = new Rect(defaultStart.x + end.x, defaultStart.y + end.y, obj.ScreenPosition.width, obj.ScreenPosition.height);
				break;
			}

			isActive = false;
			OnComplete();
			OnStop();
		}
		else
		{
			OnStop();
		}
		
	}

	public void OnEnterFrame()
	{
		if( isActive )
		{
			if( obj != null )
			{
				
				time = Time.realtimeSinceStartup - startTime;
				
				// Interpolate.Ease is called with the start, the change (end - start), the elapsed
				// time and the duration.
				if( time < duration )
				{

					switch (modType)
					{
						case SelrolinGUIInterpolation.ModTypes.ALPHA:
							obj.Alpha = Interpolate.Ease(easeType)(start.x, end.x - start.x, time, duration);
						break;
						case SelrolinGUIInterpolation.ModTypes.SCALE:
							obj.Scale = Interpolate.Ease(easeType)(start.x, end.x - start.x, time, duration);
						break;
						default:
							obj.ScreenPosition = new Rect( defaultStart.x + (Interpolate.Ease(easeType)(start.x, end.x - start.x, time, duration)),
														 defaultStart.y + (Interpolate.Ease(easeType)(start.y, end.y - start.y, time, duration)),
														 obj.ScreenPosition.width, obj.ScreenPosition.height );
						break;
					}
				}
				else
				{
					switch (modType)
					{
						case SelrolinGUIInterpolation.ModTypes.ALPHA:
							obj.Alpha = end.x;
						break;
						case SelrolinGUIInterpolation.ModTypes.SCALE:
							obj.Scale = end.x;
						break;
						default:
							obj.ScreenPosition = new Rect(defaultStart.x + end.x, defaultStart.y + end.y, obj.ScreenPosition.width, obj.ScreenPosition.height );
						break;
					}
					
					
					// A looping tween moves on to its next segment and stays registered. With
					// maxIterations 5, OnLoop runs for segments 1 to 4, and the end of the fifth
					// segment ends the tween.
					if( loop )
					{
						iteration++;
						if( iteration < maxIterations )
						{
							OnLoop();
							return;
						}

					}

					isActive = false;
					
					OnComplete();
					OnStop();
				}
			}
			else
			{
				OnStop();
			}
		}
	}

}
