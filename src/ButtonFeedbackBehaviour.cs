using UnityEngine;

public class ButtonFeedbackBehaviour : MonoBehaviour
{	
	// Use this for initialization
	void Start () {
		// The button removes itself as soon as it starts.
		Destroy(gameObject);
	}
}
