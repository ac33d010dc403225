/// <summary>
/// Defines the intersection test outcome when performing
/// hit tests
/// </summary>
public enum dfIntersectionType
{
	/// <summary>
	/// Indicates that the two shapes did not intersect
	/// </summary>
	None,
	/// <summary>
	/// Indicates that the test shape is completely inside
	/// the reference shape
	/// </summary>
	Inside,
	/// <summary>
	/// Indicates that there is a partial overlap between
	/// the reference shape and the test shape
	/// </summary>
	Intersecting
}
