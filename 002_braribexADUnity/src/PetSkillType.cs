/// <summary>
/// Pet skills with codes 0 to 8; None is the default.
/// </summary>
public enum PetSkillType
{
	None = 0,
	Tears_01 = 1,
	Teara_01 = 2,
	Health_01 = 3,
	Slow_01 = 4,
	Slow_02 = 5,
	Slow_03 = 6,
	Slow_04 = 7,
	Slow_05 = 8
}
