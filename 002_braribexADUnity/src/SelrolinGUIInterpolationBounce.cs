/*
 * Animates a sprite's alpha, scale or offset to its end value, then bounces it ten times. Each odd
 * segment falls to a fraction of the end value and the next one climbs back. The base class ticks
 * it each frame and calls OnLoop between segments.
 */
using UnityEngine;

public class SelrolinGUIInterpolationBounce : SelrolinGUIInterpolationInstance
{
	Vector3 baseEnd;
	float baseDuration;
	/// <summary>
	/// The index is the segment number. Odd segments fall to this fraction of the end, and even
	/// ones climb back from the previous entry's fraction.
	/// </summary>
	float[] iterationMultiplier = new float[10] {0.45f, 0.55f, 0.55f, 0.8f, 0.8f, 0.95f, 0.96f, 0.98f, 0.99f, 1.0f} ;
	
    public SelrolinGUIInterpolationBounce(int id, Sprite theSprite, SelrolinGUIInterpolation.ModTypes theModType, Vector3 theStart, Vector3 theEnd, float theDuration)
	{
		ID = id;
		obj = theSprite;
		modType = theModType;
		start = theStart;
		end = theEnd;
		duration = theDuration;
		time = 0f;
		startTime = Time.realtimeSinceStartup;
		easeType = Interpolate.EaseType.EaseInQuad;
		
		SelrolinGUIInterpolation.Pump.Register(OnEnterFrame, UpdateType.Update);
		
		OnEnterFrame();
		Debug.Log("Registered Animation with pump: " + SelrolinGUIInterpolation.Pump + "   id: " + id + "     modType: " + theModType);
		
		Start();
		
	}
	
	public override void OnStart()
	{
		baseEnd = new Vector3(end.x, end.y, end.z);
		baseDuration = duration;
		
		loop = true;
		maxIterations = 10;
		
		// Segment 0 runs from start to the unchanged end value and lasts (1 - 0.45) * 0.45 =
		// 0.2475 of the given duration.
		duration = (1 - iterationMultiplier[iteration]) * baseDuration * 0.45f;
	}
	
	public override void OnComplete()
	{
		
	}
	
	public override void OnLoop()
	{
		time = 0;
		startTime = Time.realtimeSinceStartup;
		duration = (1 - iterationMultiplier[iteration] + (iteration * 0.02f)) * baseDuration * 0.45f;
		
		// Odd segments ease out downward. For example, segment 1 goes from the end value to 0.55
		// times it over (1 - 0.55 + 0.02) * 0.45 = 0.2115 of the base duration.
		if( iteration % 2 == 1 )
		{
			easeType = Interpolate.EaseType.EaseOutQuad;
			start = new Vector3(baseEnd.x, baseEnd.y, baseEnd.z);
			end = new Vector3(baseEnd.x * iterationMultiplier[iteration], baseEnd.y * iterationMultiplier[iteration], baseEnd.z * iterationMultiplier[iteration]);
		}
		else
		{
			easeType = Interpolate.EaseType.EaseInQuad;
			start = new Vector3(baseEnd.x * iterationMultiplier[iteration-1], baseEnd.y * iterationMultiplier[iteration-1], baseEnd.z * iterationMultiplier[iteration-1]);
			end = new Vector3(baseEnd.x, baseEnd.y, baseEnd.z);
		}
	}
}
