/// <summary>
/// Overall game flow states, from loading and menus through play to outcomes.
/// </summary>
public enum GameStates
{
    NULL,
    LOADING,
	ONMENU,
	SHOPING,
    ONMAP,
    PREGAMESHOP,
    LOADLEVEL,
    INGAME,
    PAUSED,
    LOADBOSS,
    ONBOSS,
    ENDLEVEL,
    LOSER,
	WON
}
