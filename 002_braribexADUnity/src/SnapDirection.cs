/// <summary>
/// Snap axis with implicit values, Horizontal 0 and Vertical 1, so Horizontal is the default.
/// </summary>
public enum SnapDirection
{
	Horizontal,
	Vertical
}
