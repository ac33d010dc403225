/// <summary>
/// Timing choice: one of Unity's three update callbacks or an interval; FixedUpdate is 0, so it is
/// the default.
/// </summary>
public enum UpdateType
{
	FixedUpdate = 0,
	Update = 1,
	LateUpdate = 2,
	Interval = 3
}
