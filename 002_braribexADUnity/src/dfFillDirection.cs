using System.Linq;

/// <summary>
/// Defines the direction a clipped renderable should be
/// drawn.
/// </summary>
public enum dfFillDirection
{
	/// <summary>
	/// Causes the object to render as if clipped horizontally
	/// with the right side hidden from view 
	/// </summary>
	Horizontal = 0,
	/// <summary>
	/// Causes the object to render as if clipped vertically 
	/// with the top hidden from view 
	/// </summary>
	Vertical = 1
}
