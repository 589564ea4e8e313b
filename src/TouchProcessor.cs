using UnityEngine;

/// <summary>
/// Base of the processors that TouchController creates from their type and hands every touch to.
/// Returning true means the touch was used, and the processors after this one do not get it.
/// </summary>
public abstract class TouchProcessor
{
	public abstract bool ProcessTouch(int fingerId, Vector2 position, Vector2 deltaPosition, TouchPhase phase);
}
