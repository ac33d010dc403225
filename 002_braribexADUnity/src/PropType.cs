/// <summary>
/// Prop kinds, codes 0 to 9; None is the default.
/// </summary>
public enum PropType
{
	None = 0,
    PuppetDoll = 1,
    NormalMine = 2,
    Hypnoshroom = 3,
    EnergySheild = 4,
    EscapeScroll = 5,
    SentryGun = 6,
    FrozenTrap = 7,
    TreeOfLife = 8,
    PowerSpring = 9,
}
