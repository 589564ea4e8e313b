/// <summary>
/// Three effect priority tiers, ordered minimum, medium, maximum.
/// </summary>
public enum priorityEffect
{
	minimum,
	medium,
	maximum
}
