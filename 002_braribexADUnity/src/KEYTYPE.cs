/// <summary>
/// Left or right side, 0 and 1; with no None member, a default field reads Left.
/// </summary>
public enum KEYTYPE
{
	Left = 0,
	Right = 1
}
