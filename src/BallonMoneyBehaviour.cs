using UnityEngine;

/// <summary>
/// The money balloon over a level of the cowboy's domain: hidden until its gift timer runs out.
/// </summary>
public class BallonMoneyBehaviour : MonoBehaviour {
	
	void Start () {
		showItem(false);
	}
	
	/// <summary>
	/// Shows the balloon; TimerGetReawrdBehaviour calls it each frame once the timer is out, so
	/// showing it again changes nothing.
	/// </summary>
	public void ShowBallon() {
		showItem(true);
	}
	
	/// <summary>
	/// The renderers of the balloon and its children, and its collider, on or off.
	/// </summary>
	void showItem(bool shown)
	{
		foreach (Renderer part in GetComponentsInChildren<Renderer>())
		{
			part.enabled = shown;
		}
		
		if (collider != null)
		{
			collider.enabled = shown;
		}
	}
}
