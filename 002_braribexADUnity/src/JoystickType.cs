/// <summary>
/// Supported joystick kinds by maker, codes 0 to 2; None is the default.
/// </summary>
public enum JoystickType
{
    None = 0,
    Samsung = 1,
    Sony = 2
}
