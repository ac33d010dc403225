/// <summary>
/// Hero characters with codes 0 to 6; None is the default.
/// </summary>
public enum EHeroType
{
    None = 0,
    Jack = 1,
    Croc = 2,
    Platy = 3,
    Turtle = 4,
    Ow = 5,
    Beaver = 6,
}
