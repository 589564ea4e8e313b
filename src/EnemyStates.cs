/// <summary>
/// Enemy states; NULL is minus one, so IDLE starts at zero.
/// </summary>
public enum EnemyStates
{
	NULL = -1,
	IDLE,
	WALKING,
	RUNNING,
	THREATENING,
	PREATTACK,
	ATTACKING,
	POSATTACK,
	RUNNINGAWAY,
	GOTHIT,
	PANIC,
	DYING,
	DEAD 
}
