/// <summary>
/// Radio option groups named Cam, Difficulty, Aim and GameMode, in order.
/// </summary>
public enum TypeRadio
{
	Cam,
	Difficulty,
	Aim,
	GameMode
}
