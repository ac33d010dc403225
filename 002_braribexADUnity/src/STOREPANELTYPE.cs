/// <summary>
/// Store panels, codes 0 to 4; None is the default.
/// </summary>
public enum STOREPANELTYPE
{
	None = 0,
	Character = 1,
	Weapon = 2,
	Item = 3,
	Follower = 4
}
