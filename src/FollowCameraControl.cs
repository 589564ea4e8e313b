using UnityEngine;



/// <summary>
/// Keeps the camera `distance` behind the target and `height` above it, easing height over time.
/// </summary>
public class FollowCameraControl : MonoBehaviour {
	
	public Transform target;
	public bool inFinalPosition = false;
	
	public float fixedRotationAngle = 0;
	[SerializeField]
	private bool smoothRotation=false;
	
	[SerializeField]
	private float distance = 3.0f;
	[SerializeField]
	private float height = 1.0f;
	
	[SerializeField]
	private float heightDamping = 2.0f;
	[SerializeField]
	private float rotationDamping = 3.0f;
	[SerializeField]
	public Vector3 targetLookAtOffset;
	public float speedEndLevel=1.5f;
	
	private Vector3 lastPosition;
	
	void  LateUpdate () {
		// Early out if we don't have a target
		if (!target)
			return;
		
		Vector3 lookAtPos = target.position;
		CharacterController targetController = target.GetComponent<CharacterController>();
		if(targetController){
			// Aims at the CharacterController centre in world space rather than the pivot.
			lookAtPos = target.TransformPoint(targetController.center);
		}

		// Calculate the current rotation angles
		float wantedRotationAngle = target.eulerAngles.y;
		float wantedHeight = height + lookAtPos.y;

		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;

		// Damp the height
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);

		// Damp the rotation
		if(smoothRotation)
			currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
		else
			currentRotationAngle = fixedRotationAngle;

		// Convert the angle into a rotation
		Quaternion currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);

		// Set the position of the camera on the x-z plane to:
		// distance meters behind the target
		Vector3 cameraPosition = lookAtPos;
		// Steps back along the yaw's forward: angle 0 and distance 3 put the camera 3 units toward
		// -z.
		cameraPosition -= currentRotation * Vector3.forward * distance;

		// Set the height of the camera
		cameraPosition.y = currentHeight;

		transform.position = cameraPosition;
		transform.LookAt (lookAtPos + targetLookAtOffset);
	}
}
