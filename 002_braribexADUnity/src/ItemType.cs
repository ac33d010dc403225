/// <summary>
/// Pickup box kinds, codes 0 to 4; None is the default.
/// </summary>
public enum ItemType
{
	None = 0,
	WeaponBox = 1,
	BloodBox = 2,
	SkillBox = 3,
	CoinBox = 4,
}
