/// <summary>
/// Defines the signature of event handlers for mouse events
/// </summary>
/// <param name="control">The control raising the event</param>
/// <param name="mouseEvent">The mouse information</param>
[dfEventCategory( "Mouse Input" )]
public delegate void MouseEventHandler( dfControl control, dfMouseEventArgs mouseEvent );
