/// <summary>
/// Defines the signature of general control notification callbacks
/// </summary>
/// <param name="control">The control raising the notification</param>
[dfEventCategory( "General" )]
public delegate void ControlCallbackHandler( dfControl control );
