/// <summary>
/// Has only the None member, so every value of this type is 0.
/// </summary>
public enum EquipedItemType
{
    None = 0,
}
