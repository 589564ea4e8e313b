using UnityEngine;

/// <summary>
/// Character motor on a CharacterController: walks toward inputMoveDirection at the speeds of
/// movement, falls under gravity and jumps on inputJump.
/// </summary>
[RequireComponent(typeof(CharacterController))]
public class CharacterBehaviour : MonoBehaviour
{
	[System.Serializable]
	public class CharacterMovement
	{
		public float maxForwardSpeed = 3.0f;
		public float maxSidewaysSpeed = 2.0f;
		public float maxBackwardsSpeed = 2.0f;
		public float gravity = 10.0f;
		public float maxFallSpeed = 20.0f;
		public float jumpHeight = 1.0f;

		/// <summary>
		/// The velocity of the last move, in world space.
		/// </summary>
		[System.NonSerialized]
		public Vector3 velocity;
	}

	public CharacterMovement movement = new CharacterMovement();

	public bool canControl = true;

	/// <summary>
	/// Wanted direction of walk in world space, of length 0 to 1 (the input controls set it).
	/// </summary>
	[System.NonSerialized]
	public Vector3 inputMoveDirection = Vector3.zero;

	[System.NonSerialized]
	public bool inputJump = false;

	private CharacterController controller;
	private bool grounded = true;
	private bool jumping = false;

	void Awake () {
		controller = GetComponent<CharacterController>();
	}

	public bool IsJumping () {
		return jumping;
	}

	public Vector3 GetDirection () {
		return inputMoveDirection;
	}

	protected virtual void Update () {
		Vector3 velocity = movement.velocity;

		// The walk speed depends on where the input points relative to the character: forward,
		// backwards or sideways.
		Vector3 desired = Vector3.zero;
		if(canControl) {
			Vector3 local = transform.InverseTransformDirection(inputMoveDirection);
			local.y = 0;
			if(local.sqrMagnitude > 1) {
				local.Normalize();
			}
			float forwardSpeed = (local.z >= 0) ? movement.maxForwardSpeed : movement.maxBackwardsSpeed;
			desired = transform.TransformDirection(new Vector3(local.x * movement.maxSidewaysSpeed, 0, local.z * forwardSpeed));
		}
		velocity.x = desired.x;
		velocity.z = desired.z;

		if(grounded) {
			jumping = false;
			if(canControl && inputJump) {
				// The speed that reaches jumpHeight against gravity.
				velocity.y = Mathf.Sqrt(2 * movement.jumpHeight * movement.gravity);
				jumping = true;
			}
			else {
				// Keeps the character pressed on the ground.
				velocity.y = -movement.gravity * Time.deltaTime;
			}
		}
		else {
			velocity.y = Mathf.Max(velocity.y - movement.gravity * Time.deltaTime, -movement.maxFallSpeed);
		}

		controller.Move(velocity * Time.deltaTime);
		grounded = controller.isGrounded;
		if(grounded && velocity.y < 0) {
			velocity.y = 0;
		}

		movement.velocity = velocity;
	}
}
