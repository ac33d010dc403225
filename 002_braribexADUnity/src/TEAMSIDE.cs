/// <summary>
/// Team colours, codes 0 to 4; NONE (0) is the default of an unset field.
/// </summary>
public enum TEAMSIDE
{
	NONE = 0,
	BLUE = 1,
	RED = 2,
	GREEN = 3,
	YELLOW = 4
}
