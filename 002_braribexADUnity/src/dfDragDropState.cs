/// <summary>
/// Describes the current state of a DragDrop operation 
/// </summary>
public enum dfDragDropState
{
	/// <summary>
	/// Indicates no drag/drop operation is in progress
	/// </summary>
	None,
	/// <summary>
	/// Indicates that the control is being dragged
	/// </summary>
	Dragging,
	/// <summary>
	/// Indicates that the object has been dropped on a target
	/// </summary>
	Dropped,
	/// <summary>
	/// Indicates that the selected drop target does not allow
	/// the current object to be dropped there
	/// </summary>
	Denied,
	/// <summary>
	/// Indicates that the drag/drop operation was aborted, but
	/// not because the object was dropped in an invalid target
	/// </summary>
	Cancelled,
	/// <summary>
	/// Indicates that the drag/drop operation was aborted because
	/// the control was not dropped over a valid target
	/// </summary>
	CancelledNoTarget
}
