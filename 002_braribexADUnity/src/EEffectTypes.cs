/// <summary>
/// Visual effect kinds, codes 0 to 5; None is the default.
/// </summary>
public enum EEffectTypes
{
    None = 0,
    SwordEffect = 1,
    MagicEffect = 2,
    BloodEffect = 3,
    Explosion = 4,
    IceFrozen = 5
}
