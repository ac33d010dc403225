/// <summary>
/// Game control modes, hand or auto; None (0) is the default.
/// </summary>
public enum GAMECTRLTYPE
{
    None = 0,
    Hand = 1,
    Auto = 2
}
