/// <summary>
/// Defines the signature of event handlers for keyboard events
/// </summary>
/// <param name="control">The control raising the event</param>
/// <param name="keyEvent">The keyboard information</param>
[dfEventCategory( "Keyboard Input" )]
public delegate void KeyPressHandler( dfControl control, dfKeyEventArgs keyEvent );
