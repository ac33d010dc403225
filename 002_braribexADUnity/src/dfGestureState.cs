/// <summary>
/// Describes the current state of a gesture recognizer
/// </summary>
public enum dfGestureState 
{
	/// <summary>
	/// Indicates that the gesture is doing nothing
	/// </summary>
	None,
	/// <summary>
	/// Indicates that the gesture recognizer has a 
	/// potential gesture being tested over multiple frames
	/// </summary>
	Possible,
	/// <summary>
	/// Indicates that the gesture has started recognition. 
	/// For a [HoldGesture], this event is raised when the 
	/// HoldTime has elapsed
	/// </summary>
	Began,
	/// <summary>
	/// Indicates that the gesture is active
	/// </summary>
	Changed,
	/// <summary>
	/// Indicates that the gesture completed normally
	/// </summary>
	Ended,
	/// <summary>
	/// Indicates that the gesture was aborted internally
	/// </summary>
	Cancelled,
	/// <summary>
	/// Indicates that the gesture failed to meet the 
	/// requirements for recognition.
	/// </summary>
	Failed
}
