/*
 * Runs registered callbacks from a Unity component's FixedUpdate, Update and LateUpdate. It also
 * fires interval callbacks once their accumulated real time passes a set period. Register and
 * UnRegister add and remove plain actions per update type, while RegisterInterval returns an ID
 * that UnRegisterInterval takes. Intervals are checked in Update after the Update handlers have
 * run.
 */
using UnityEngine;
using System.Collections.Generic;

public class PumpInterval
{
	/// <summary>
	/// Period in seconds, and the real time gathered toward the next firing.
	/// </summary>
	public float _interval = 0;
	public float _time = 0;
	public System.Action _action;

	public PumpInterval(float interval, System.Action action)
	{
		_interval = interval;
		_action = action;
		_time = 0;
	}
}

public class UpdatePump : MonoBehaviour
{
    public static bool hideGameObject = true;

    private System.Action fixedUpdateTarget;
    private System.Action updateTarget;
    private System.Action lateUpdateTarget;

    private System.Action intervalUpdate;

    private int RegisteredActions = 0;
    private int IntervalIDs = 0;
    private Dictionary<int, PumpInterval> intervals = new Dictionary<int, PumpInterval>();

    private float timestamp = 0;


    /// <summary>
    /// Adding the same action twice makes it run twice per frame, and each UnRegister removes one
    /// copy.
    /// </summary>
    public void Register(System.Action action, UpdateType updateType)
    {
        RegisteredActions++;

        switch (updateType)
        {
            case UpdateType.FixedUpdate:
                fixedUpdateTarget += action;
                return;
            case UpdateType.Update:
                updateTarget += action;
                return;
            case UpdateType.LateUpdate:
                lateUpdateTarget += action;
                return;
            default:
                return;
        }
    }

    public void UnRegister(System.Action action, UpdateType updateType)
    {
        switch (updateType)
        {
            case UpdateType.FixedUpdate:
                fixedUpdateTarget -= action;
                return;
            case UpdateType.Update:
                updateTarget -= action;
                return;
            case UpdateType.LateUpdate:
                lateUpdateTarget -= action;
                return;
            default:
                return;
        }
    }

	public int RegisterInterval(System.Action action, float interval)
    {
        RegisteredActions++;
        // IDs are pre-incremented, so the first is 1 and -1 never matches a registration.
        IntervalIDs++;
        intervals.Add(IntervalIDs, new PumpInterval(interval, action));
        return IntervalIDs;
    }

	public void UnRegisterInterval(int id)
	{
		if(intervals.ContainsKey(id))
		{
			intervals.Remove(id);
		}
	}

    void FixedUpdate()
    {
        DoUpdating(fixedUpdateTarget);
        
    }

    void Update()
    {
        DoUpdating(updateTarget);

		// dt is unscaled real time since the previous Update, measured from the timestamp taken in
		// Start for the first frame.
		float dt = Time.realtimeSinceStartup - timestamp;
		timestamp =  Time.realtimeSinceStartup;

		//handle delayed updates
		foreach(KeyValuePair<int, PumpInterval> interval in new List<KeyValuePair<int, PumpInterval>>(intervals))
		{
			// Iterating a copy lets callbacks add or remove intervals while the loop runs.
			PumpInterval val = interval.Value;
			val._time += dt;
			// An interval fires at most once per frame and keeps the remainder. With a 0.03 s
			// interval and 0.0167 s frames, it fires on the second frame and carries 0.0033 s
			// forward.
			if(val._time > val._interval)
			{
				val._time = val._time - val._interval;
				// Only this one action is invoked through the delegate, which is then emptied
				// again.
				intervalUpdate += val._action;
				if(intervalUpdate != null)
				{
					intervalUpdate();
				}
				intervalUpdate -= val._action;
			}
		}

    }

    void LateUpdate()
    {
        DoUpdating(lateUpdateTarget);

    }

    private void DoUpdating(System.Action currentEvent)
    {
        if (currentEvent != null)
        {
            currentEvent();
        }
    }


    void Start()
    {
        RegisteredActions = 0;
		timestamp = Time.realtimeSinceStartup;
    }

    void OnDestroy()
    {
        RemoveAll(fixedUpdateTarget);
        RemoveAll(updateTarget);
        RemoveAll(lateUpdateTarget);
        // Nulling the fields stops any handler from being called after the component is destroyed.
        fixedUpdateTarget = null;
        updateTarget = null;
        lateUpdateTarget = null;

        SelrolinGUIInterpolation.Initialized = false;
    }

    private void RemoveAll(System.Action deadEvent)
    {
        if (deadEvent != null)
        {
            foreach (System.Delegate d in deadEvent.GetInvocationList())
            {
                deadEvent -= d as System.Action;
            }
        }
    }

}
