/// <summary>
/// Defines the signature of event handlers for multi-touch events
/// </summary>
/// <param name="control">The control raising the event</param>
/// <param name="touchData">The touch information</param>
[dfEventCategory( "Mouse Input" )]
public delegate void ControlMultiTouchEventHandler( dfControl control, dfTouchEventArgs touchData );
