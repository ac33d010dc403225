/*
 * Animates a sprite's alpha, scale or offset in eight eased segments that overshoot and undershoot
 * the end value by shrinking amounts before settling on it. OnStart sets up the first segment, and
 * the base class then calls OnLoop after each one, moving from the previous multiplier's value to
 * the next.
 */
using UnityEngine;

public class SelrolinGUIInterpolationElastic : SelrolinGUIInterpolationInstance
{
	Vector3 baseEnd;
	float baseDuration;
	float[] iterationMultiplier = new float[8] {1.25f, 0.8f, 1.15f, 0.95f, 1.03f, 0.98f, 1.01f, 1.0f};
	float[] timeMultiplier = new float[8] { 0.65f, 0.85f, 0.85f, 0.95f, 0.96f, 0.98f, 0.99f, 1.0f};
	
    public SelrolinGUIInterpolationElastic(int id, Sprite theSprite, SelrolinGUIInterpolation.ModTypes theModType, Vector3 theStart, Vector3 theEnd, float theDuration)
	{
		ID = id;
		obj = theSprite;
		modType = theModType;
		start = theStart;
		end = theEnd;
		duration = theDuration;
		time = 0f;
		startTime = Time.realtimeSinceStartup;
		easeType = Interpolate.EaseType.EaseInOutSine;
		
		SelrolinGUIInterpolation.Pump.Register(OnEnterFrame, UpdateType.Update);
		
		Start();
		
	}
	
	public override void OnStart()
	{
		baseEnd = new Vector3(end.x, end.y, end.z);
		baseDuration = duration;
		
		loop = true;
		maxIterations = 8;
		
		// Segment 0 heads for 1.25 times the end value and lasts (1 - 0.65) * 0.45 = 0.1575 of the
		// given duration.
		end = new Vector3(baseEnd.x * iterationMultiplier[iteration], baseEnd.y * iterationMultiplier[iteration], baseEnd.z * iterationMultiplier[iteration]);
		
		duration = (1 - timeMultiplier[iteration]) * baseDuration * 0.45f;
	}
	
	public override void OnComplete()
	{
		
	}
	
	public override void OnLoop()
	{
		time = 0;
		startTime = Time.realtimeSinceStartup;
		// Segment 1, for example, lasts (1 - 0.85 + 0.02) * 0.45 = 0.0765 of the base duration.
		// The last multiplier, 1.0, makes the final segment land exactly on the end value.
		duration = (1 - timeMultiplier[iteration] + (iteration * 0.02f)) * baseDuration * 0.45f;
		
		easeType = Interpolate.EaseType.EaseInOutSine;
		
		start = new Vector3(baseEnd.x * iterationMultiplier[iteration-1], baseEnd.y * iterationMultiplier[iteration-1], baseEnd.z * iterationMultiplier[iteration-1]);
		
		end = new Vector3(baseEnd.x * iterationMultiplier[iteration], baseEnd.y * iterationMultiplier[iteration], baseEnd.z * iterationMultiplier[iteration]);
	}
}
