/// <summary>
/// Weapon categories, codes 0 to 5; None is the default.
/// </summary>
public enum WeaponKind
{
    None = 0,
    Gun = 1,
    Explosion = 2,
    Laser = 3,
    Bow = 4,
    Melee = 5
}
