/// <summary>
/// Names for achievement ids (1 to 45) the code refers to by name.
/// </summary>
public class AchievementList
{
	/// <summary>
	/// Asking to buy the biggest coin pack.
	/// </summary>
	public const short Collector = 45;
}
