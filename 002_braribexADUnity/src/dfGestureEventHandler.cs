using UnityEngine;

/// <summary>
/// Delegate for gesture events, so client code can simply add a 
/// handler via the dfGUIManager.OnGestureComplete and dfGUIManager.OnGestureUpdate
/// events (defined as dfGestureEventHandler{dfGestureBase})
/// </summary>
/// <typeparam name="T">The type of the gesture that generated the event</typeparam>
/// <param name="gesture">A reference to the gesture instance that raised the event</param>
public delegate void dfGestureEventHandler<T>(T gesture) where T : dfGestureBase;
