/// <summary>
/// Two currency kinds, money and gold, valued zero and one.
/// </summary>
public enum typeMoney
{
	money,
	gold
}
