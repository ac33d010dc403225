/// <summary>
/// Input actions: movement and rotation axes, weapon change and three item slots, codes 0 to 7.
/// </summary>
public enum InputKeyType
{
	MoveX = 0,
	MoveY = 1,
	RotateX = 2,
	RotateY = 3,
    ChangeWeapon = 4,
    Item1 = 5,
    Item2 = 6,
    Item3 = 7
}
