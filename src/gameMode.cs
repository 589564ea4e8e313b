/// <summary>
/// Game modes story and survival, valued zero and one.
/// </summary>
public enum gameMode
{
	story,
	survival
}
