/// <summary>
/// Monster attack styles, codes 0 to 4; None is the default.
/// </summary>
public enum EMstAttackType
{
    None = 0,
    Melee = 1,
    ThrowStone = 2,
    ShootFire = 3,
    ShootMagic = 4,
}
