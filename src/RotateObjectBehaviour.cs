using UnityEngine;

public class RotateObjectBehaviour : MonoBehaviour 
{
	public Vector3 speed;
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Scaling by frame time makes speed degrees per second per axis.
		transform.Rotate (speed * Time.deltaTime);
	}
}
