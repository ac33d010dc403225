/// <summary>
/// Player skills with codes 0 to 5; None is the default.
/// </summary>
public enum PlayerSkillType
{
	None = 0,
	CrystalShield = 1,
	ThrowLock = 2,
	Magnetic = 3,
	DualHit = 4,
	SlowTime = 5,
}
