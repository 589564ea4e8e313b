/// <summary>
/// Actions a cowboy can be in, from idle through losing ride.
/// </summary>
public enum CowboyStates
{
	IDLE,
    RESTING,
    FIRING,
    THROWING,
	CHANGING_WEAPON,
    LOSING_HAT,
    LOSING_RIDE
}
