/// <summary>
/// Enumerates cacheable object kinds (projectiles, hit and explosion effects, item boxes and
/// monsters) with explicit codes 0 to 32 and no gaps. None is 0, so an unset field reads as None;
/// new members should take new numbers so existing codes keep their meaning.
/// </summary>
public enum CacheType
{
    None = 0,
    Crystal = 1,
    LauncherProjectile = 2,
    ArcherProjectile = 3,
    MGProjectile = 4,
    IceProjectile = 5,
    AttackEffect = 6,
    BloodEffect = 7,
    ExpolosionEffect = 8,
    FrozenEffect = 9,
    WeaponItemBox = 10,
    HealthItemBox = 11,
    EnemyProjectile1 = 12,
    EnemyProjectile2 = 13,
    HitEffectWhite = 14,
    GhostThrow = 15,
    ProjectileGrenade = 16,
    BoxExplode = 17,
    BoxBullet = 18,
    MagicGearP = 19,
    FrogWater = 20,
    NormalTest = 21,
    HitGroundRock = 22,
    ExpolosionNormal = 23,
    EnergyBox = 24,
    MineExplosion = 25,
    FreezeExplosion = 26,
    Peanut = 27,
    Lazer = 28,
    TowerStone = 29,
    MonsterNormal = 30,
    MonsterBomber = 31,
    MonsterZombie = 32
}
