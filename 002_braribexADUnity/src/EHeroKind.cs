/// <summary>
/// Hero classes with codes 0 to 5; None is the default.
/// </summary>
public enum EHeroKind
{
    None = 0,
    SuperHero = 1,
    Warrior = 2,
    Archer = 3,
    Maiden = 4,
    Mage = 5,
}
