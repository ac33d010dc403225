/// <summary>
/// Currency kinds: GoldCoin 0 and Dimand 1; with no None member, a default field reads GoldCoin.
/// </summary>
public enum MoneyType
{
	GoldCoin = 0,
	Dimand = 1
}
