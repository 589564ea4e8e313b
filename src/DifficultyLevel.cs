/// <summary>
/// Three difficulty tiers, normal, hard and insane, valued zero to two.
/// </summary>
public enum DifficultyLevel {
	NORMAL,
	HARD,
	INSANE
}
