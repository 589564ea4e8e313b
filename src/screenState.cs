/// <summary>
/// The screens of the main menu that the menu camera can look at.
/// </summary>
public enum screenState
{
	INITIALSCREEN,
	MODESCREEN,
	MOREGAMESSCREEN,
	SHOPSCREEN,
	MAPSCREEN,
	OPTIONSCREEN,
	CREDITSSCREEN
}
