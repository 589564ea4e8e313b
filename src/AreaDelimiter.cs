using UnityEngine;

[AddComponentMenu("zalveDor/Util/Area Delimiter")]
public class AreaDelimiter : MonoBehaviour {
	
	private Bounds bounds;
	
	// Use this for initialization
	void Start () {
		// The world bounds are captured once and the collider is then removed so it never
		// collides. Later moves of the object don't update the bounds.
		if (collider){
			bounds = collider.bounds;
			Destroy(collider);			
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public bool isPointInside(Vector3 pos){
		return bounds.Contains(pos);
	}
}
