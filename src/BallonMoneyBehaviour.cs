using UnityEngine;

/// <summary>
/// The money balloon over a level of the cowboy's domain: hidden until its gift timer runs out.
/// </summary>
public class BallonMoneyBehaviour : MonoBehaviour {
	
	void Start () {
		hideItem(gameObject);
	}
	
	void Update () {
	
	}
	
	/// <summary>
	/// Shows the balloon; TimerGetReawrdBehaviour calls it each frame once the timer is out, so
	/// showing it again changes nothing.
	/// </summary>
	public void ShowBallon() {
		showItem(gameObject);
	}
	
	void hideItem(GameObject item)
	{
		Renderer[] rendererChildren = item.GetComponentsInChildren<Renderer>();
		for (int i = 0; i < rendererChildren.Length; i++)
		{
			rendererChildren[i].enabled = false;
		}
		
		if (item.GetComponent<Collider>() != null)
		{
			item.GetComponent<Collider>().enabled = false;
		}
	}
	
	void showItem(GameObject item)
	{
		Renderer[] rendererChildren = item.GetComponentsInChildren<Renderer>();
		for (int i = 0; i < rendererChildren.Length; i++)
		{
			rendererChildren[i].enabled = true;
		}
		
		if (item.GetComponent<Collider>() != null)
		{
			item.GetComponent<Collider>().enabled = true;
		}
	}
}
