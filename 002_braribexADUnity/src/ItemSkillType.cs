/// <summary>
/// Item skills; only None (0) and SpeedUpDouble (1) exist.
/// </summary>
public enum ItemSkillType
{
	None = 0,
	SpeedUpDouble = 1,
}
