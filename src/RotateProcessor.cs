/// <summary>
/// Set while a rotation gesture is going on; the button processors send no taps and no exits on
/// release while it is set. Nothing in the game sets it yet.
/// </summary>
public class RotateProcessor
{
	public static bool isRotate = false;
}
