/// <summary>
/// Defines the signature of event handlers for drag and drop events
/// </summary>
/// <param name="control">The control raising the event</param>
/// <param name="dragEvent">The drag and drop information</param>
[dfEventCategory( "Drag and Drop" )]
public delegate void DragEventHandler( dfControl control, dfDragEventArgs dragEvent );
