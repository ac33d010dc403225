using System;

/// <summary>
/// Defines how a control should anchor itself to the corners of its parent
/// </summary>
[System.Flags]
public enum dfAnchorStyle
{
	/// <summary>
	/// Docks the control to the top of the parent
	/// </summary>
	Top = 0x01,
	/// <summary>
	/// Docks the control to the bottom of the parent
	/// </summary>
	Bottom = 0x02,
	/// <summary>
	/// Docks the control to the left-hand edge of the parent
	/// </summary>
	Left = 0x04,
	/// <summary>
	/// Docks the control to the right-hand edge of the parent
	/// </summary>
	Right = 0x08,
	/// <summary>
	/// Causes the control to fill its parent client area
	/// </summary>
	All = dfAnchorStyle.Top | dfAnchorStyle.Bottom | dfAnchorStyle.Left | dfAnchorStyle.Right,
	/// <summary>
	/// Horizontally centers the control with its parent
	/// </summary>
	CenterHorizontal = 0x40,
	/// <summary>
	/// Vertically centers the control with its parent
	/// </summary>
	CenterVertical = 0x80,
	/// <summary>
	/// Causes child elements to be resized so that their relative location
	/// within the client area of the container remains the same as the
	/// parent is resized.
	/// </summary>
	Proportional = 0x100,
	/// <summary>
	/// Anchors the control relative to the center of its parent control
	/// </summary>
	None = 0
}
