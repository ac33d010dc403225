/// <summary>
/// Enemy kinds with explicit codes; 14 is skipped, so code that loops over or indexes by these
/// values must not assume a contiguous range. None is 0 and the default.
/// </summary>
public enum EnemyType
{
    None = 0,
    Dragon = 1,
    Ghost = 2,
    Skeleton = 3,
    Mummy = 4,
    Wolf = 5,
    Orc = 6,
    Zombie = 7,
    Bug = 8,
    FlowerMonster = 9,
    Demon = 10,
    MaskedOrc = 11,
    Mushroom = 12,
    PlantMonster = 13,
    Knight = 15,
    ShotBoy = 16,
    ShitEvil = 17,
    ShitCute = 18,
    ShitHardwork = 19,
    ShitNoble = 20,
    ShitUndead = 21,
    MushSmall = 22,
    BombCarrier = 23,
    Cactus = 24,
}
