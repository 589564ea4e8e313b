/*
 * Pins a child object to a fixed world coordinate on one chosen axis while it follows its parent
 * on the other two. On that object, only rotation about the chosen axis is kept. With None, it
 * just follows the parent at the starting offset.
 */
using UnityEngine;

[AddComponentMenu ("zalveDor/Util/Fake Shadow")]
public class FakeShadow : MonoBehaviour {

	public enum Axle {None, X, Y, Z};

	public Axle axle;
	public float position; 
	public float variation;

	private Vector3 offset;
	private Quaternion globalRot;
	

	void Start () {
		globalRot = transform.rotation;

		if (transform.parent == null)
				Debug.LogWarning ("Fake Shadow MUST be used as child!", gameObject);

		offset = transform.localPosition;

		// Randomizes the fixed coordinate once per instance, centred on position; for example,
		// position 2 with variation 1 gives a value between 1.5 and 2.5.
		if (variation > 0)
				position = Random.Range (position - variation / 2, position + variation / 2);
		}

	void LateUpdate () {
		Vector3 rot = transform.eulerAngles;
		// The starting local position is added unrotated to the parent's world position.
		Vector3 pos = transform.parent.position + offset;

		switch (axle) {
				case Axle.X:// eixo x
						pos.x = position;
						rot.y = 0;
						rot.z = 0;
						break;
				case Axle.Y:// eixo y
						pos.y = position;
						rot.x = 0;
						rot.z = 0;
						break;
				case Axle.Z:// eixo z
						pos.z = position;
						rot.y = 0;
						rot.x = 0;
						break;
				}


		transform.eulerAngles = rot;
		transform.position = pos;
		}
	}
