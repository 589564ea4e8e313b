/// <summary>
/// Movement and life states, from idle and walking through dying and dead.
/// </summary>
public enum LivingStates
{
	IDLE,
	WALKING,
	RUNNING,
	JUMPING,
	DYING,
	DEAD
}
