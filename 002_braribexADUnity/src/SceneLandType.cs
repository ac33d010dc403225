/// <summary>
/// Scene terrain themes, codes 0 to 4; None is the default.
/// </summary>
public enum SceneLandType
{
    None = 0,
    Forest = 1,
    SandLand = 2,
    StoneLand = 3,
    IceLand = 4,
}
