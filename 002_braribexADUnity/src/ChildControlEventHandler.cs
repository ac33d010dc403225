/// <summary>
/// Defines the signature of event handlers for events relating to the
/// addition or removal of child controls
/// </summary>
/// <param name="container">The control hosting the child control</param>
/// <param name="child">The child control</param>
[dfEventCategory( "Child Controls" )]
public delegate void ChildControlEventHandler( dfControl container, dfControl child );
