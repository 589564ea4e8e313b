using UnityEngine;

/// <summary>
/// Touch control of the cowboy: the move stick walks it, seen from the camera; the direction
/// stick turns it that way and fires the primary weapon through the HUD. Otherwise the cowboy
/// faces where it walks.
/// </summary>
[RequireComponent(typeof(CowboyBehaviour))]
public class PlatformInputControl : MonoBehaviour {

	public Joystick moveJoystick;
	public Joystick dirJoystick;

	private CowboyBehaviour cowboy;

	void Awake () {
		cowboy = GetComponent<CowboyBehaviour>();
	}

	void Update () {
		// Stick up is away from the camera.
		Quaternion view = Quaternion.Euler(0, Camera.main.transform.eulerAngles.y, 0);

		Vector3 move = view * new Vector3(moveJoystick.position.x, 0, moveJoystick.position.y);
		cowboy.inputMoveDirection = move;

		Vector3 aim = view * new Vector3(dirJoystick.position.x, 0, dirJoystick.position.y);
		if (aim != Vector3.zero) {
			transform.rotation = Quaternion.LookRotation(aim);
			CowboyInGameControl.instance.hud.OnShootPrimary();
		}
		else if (move != Vector3.zero) {
			transform.rotation = Quaternion.LookRotation(move);
		}
	}

	/// <summary>
	/// Turned off (TrainBehaviour does while showing the train), the cowboy stops.
	/// </summary>
	void OnDisable () {
		cowboy.inputMoveDirection = Vector3.zero;
	}
}
