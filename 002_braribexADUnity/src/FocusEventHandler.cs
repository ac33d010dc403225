/// <summary>
/// Defines the signature of event handlers for focus events
/// </summary>
/// <param name="control">The control raising the event</param>
/// <param name="args">The focus information</param>
[dfEventCategory( "Focus" )]
public delegate void FocusEventHandler( dfControl control, dfFocusEventArgs args );
