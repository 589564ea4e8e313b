/// <summary>
/// Holds the factor that scales every AnimatedElement start and end time.
/// </summary>
public class TransitionManager
{
	public static float TransitionTime = 1.0f;
}
