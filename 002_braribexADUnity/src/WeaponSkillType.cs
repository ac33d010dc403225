/// <summary>
/// Has only the None member, 0.
/// </summary>
public enum WeaponSkillType
{
	None = 0,
}
