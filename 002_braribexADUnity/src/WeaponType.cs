/// <summary>
/// Weapon kinds numbered 0 to 28 in order, then a jump to 60 for EnemyThrow, set apart from the
/// rest. Loops, or arrays sized by the highest value, would span the unused codes 29 to 59.
/// </summary>
public enum WeaponType
{
    None = 0,
    Axe = 1,
    Sword = 2,
    Hammer = 3,
    MachineGun = 4,
    ShotGun = 5,
    GrenadeLauncher = 6,
    Laser = 7,
    TwoMachineGun = 8,
    DualShotGun = 9,
    DualGrenades = 10,
    Launcher = 11,
    DoubleLauncher = 12,
    SuperShotGun = 13,
    DualSuperShotGun = 14,
    MiniGun = 15,
    DualMiniGun = 16,
    FireMagicWand = 17,
    IceMagicWand = 18,
    MagicGear = 19,
    NormalBow = 20,
    ScatteBow = 21,
    IceBow = 22,
    Lollipop = 23,
    WaterFrog = 24,
    Japan = 25,
    Saw = 26,
    Pea = 27,
    Alien = 28,
    EnemyThrow = 60
}
