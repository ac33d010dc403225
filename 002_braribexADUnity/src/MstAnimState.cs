/// <summary>
/// Monster animation states, codes 0 to 5; None is the default.
/// </summary>
public enum MstAnimState
{
	None = 0,
	Idle = 1,
	Run = 2,
	Attacked = 3,
	Attacking = 4,
	Dead = 5,
}
