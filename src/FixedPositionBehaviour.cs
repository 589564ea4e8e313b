/*
 * Pins one world axis of the object to a fixed coordinate in every LateUpdate; Axle.None writes
 * the position back unchanged.
 */
using UnityEngine;

[AddComponentMenu("zalveDor/Util/Fixed Position")]
public class FixedPositionBehaviour : MonoBehaviour {
	
	public Axle axle;
	public float position;
	public float variation;
	
	void Start() {
		// Picked once: position 5 with variation 2 gives a value in [4, 6].
		if (variation>0) position = Random.Range(position-variation/2, position+variation/2);
	}
	
	void LateUpdate() {
		Vector3 pos = transform.position;
		switch (axle) {
			case Axle.X:
				pos.x = position;
				break;
			case Axle.Y:
				pos.y = position;
				break;
			case Axle.Z:
				pos.z = position;
				break;		
		}
		transform.position = pos;
	}

	public enum Axle{ None, X, Y, Z };
}
