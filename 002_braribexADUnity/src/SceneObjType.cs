/// <summary>
/// Scene object kinds such as towers, traps and boxes, codes 0 to 8; None is 0.
/// </summary>
public enum SceneObjType
{
	None = 0,
    ArrowTower = 1,
    StoneTower = 2,
    StingTrap = 3,
    MstDoor = 4,
    PumpkinBomb = 5,
    WoodenBox = 6,
    GambleMachine = 7,
    RingBell = 8,
}
