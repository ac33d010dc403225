/// <summary>
/// Controller buttons with fixed, non-sequential codes, so casts must use exactly these numbers.
/// </summary>
public enum EControllerButtons
{

    Menu = 1,
    Touchpad = 16,
    Trigger = 17,
    Bumper = 9,
}
