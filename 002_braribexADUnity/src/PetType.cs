/// <summary>
/// Ten numbered pets whose codes 1 to 10 match their names; None is 0.
/// </summary>
public enum PetType
{
    None = 0,
    Pet01 = 1,
    Pet02 = 2,
    Pet03 = 3,
    Pet04 = 4,
    Pet05 = 5,
    Pet06 = 6,
    Pet07 = 7,
    Pet08 = 8,
    Pet09 = 9,
    Pet10 = 10
}
