/// <summary>
/// Level domain kinds, including a combined ninja-alien domain and an empty one.
/// </summary>
public enum DomainLevel
{
	NINJA,
	ALIEN,
	NINJA_ALIEN,
	COWBOY,
	EMPTY
}
