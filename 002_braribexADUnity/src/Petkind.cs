/// <summary>
/// Pet categories, codes 0 to 4; None is the default.
/// </summary>
public enum Petkind
{
	None = 0,
	Bird = 1,
	Human = 2,
	Monster = 3,
	Cat = 4
}
