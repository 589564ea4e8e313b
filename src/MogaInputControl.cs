/*
 * Reads a Moga gamepad each frame and turns it into the game's on-screen joystick positions and
 * HUD taps, and it shows short status messages and a one-time controller tutorial. Start finds the
 * PlatformInputControl and HudControl, registers the controller and copies player one's axis names
 * and key codes from the manager. Update looks those objects up again while they are missing,
 * forwards input through MogaControls while a controller is connected, and raises a message only
 * when the connection state changes. The three message flags share one timer, and OnGUI draws the
 * debug box, the tutorial that pauses time, and the active message.
 */
using UnityEngine;


public class MogaInputControl : MonoBehaviour {

	/// <summary>
	/// Found by object name in Start; it is null in scenes without that object, so Update and OnGUI
	/// check it before asking whether a controller is connected.
	/// </summary>
	Moga_ControllerManager mogaControllerManager;

	GameObject mogaControllerObject;

	/// <summary>
	/// Axis names handed to Moga_Input.GetAxis; the L2 and R2 axis names are stored, but the
	/// triggers are read only through their key codes below.
	/// </summary>
	private string controllerHorizontal;
	private string controllerVertical;
	private string controllerLookHorizontal;
	private string controllerLookVertical;
	private string controllerL2;
	private string controllerR2;

	/// <summary>
	/// These keep their default value when no manager is found in Start.
	/// </summary>
	private KeyCode aButtonKeyCode;
	private KeyCode bButtonKeyCode;
	private KeyCode xButtonKeyCode;
	private KeyCode yButtonKeyCode;
	private KeyCode l1ButtonKeyCode;
	private KeyCode r1ButtonKeyCode;
	private KeyCode selectButtonKeyCode;
	private KeyCode startButtonKeyCode;
	private KeyCode l3ButtonKeyCode;
	private KeyCode r3ButtonKeyCode;
	private KeyCode l2ButtonKeyCode;
	private KeyCode r2ButtonKeyCode;
	private KeyCode upButtonKeyCode;
	private KeyCode downButtonKeyCode;
	private KeyCode leftButtonKeyCode;
	private KeyCode rightButtonKeyCode;

	/// <summary>
	/// Looked up in Start and again on each Update while inputControl is null, so objects that
	/// appear after this component starts are still picked up.
	/// </summary>
	private HudControl hudControl;
	private PlatformInputControl inputControl;



	public bool showDebugInputInfo = false;

	/// <summary>
	/// OnGUI shows at most one of these, preferring connected, then disconnected, then touch.
	/// </summary>
	bool showMessageJoyOff = false;
	bool showMessageJoyOn = false;
	bool showMessageTouch = false;
	/// <summary>
	/// Counts up in scaled seconds until it reaches timeToShowMessage, then every flag is cleared
	/// together.
	/// </summary>
	float currentTimetoShowMessage = 0f;
	float timeToShowMessage = 4f;

	public Vector2 manualPos;
	public Vector2 lookManualPos;

	/// <summary>
	/// The connection state seen on the previous frame, so a message is raised only on a change and
	/// not on every frame.
	/// </summary>
	bool lastStateJoy = false;

	public Texture joyTutorial;
	public Texture joyTutorial2;

	/// <summary>
	/// Set once, so the tutorial appears only the first time a controller is seen during this
	/// component's life.
	/// </summary>
	bool isShownJoyTutorial = false;
	bool showJoyTutorial;


	/// <summary>
	/// Axis names and key codes are copied from the manager once here. If "MogaControllerManager"
	/// is absent they stay null and default, and Update reads no controller.
	/// </summary>
	void Start () {

		inputControl 	= FindObjectOfType(typeof(PlatformInputControl)) as PlatformInputControl;
		hudControl 		= FindObjectOfType(typeof(HudControl)) as HudControl;
		Moga_Input.RegisterMogaController();
		mogaControllerObject = GameObject.Find("MogaControllerManager");
		if (mogaControllerObject != null)
		{
			mogaControllerManager = mogaControllerObject.GetComponent("Moga_ControllerManager") as Moga_ControllerManager;
		}

		if (mogaControllerManager != null) 
		{
			controllerHorizontal 		= mogaControllerManager.p1AxisHorizontal;
			controllerVertical 			= mogaControllerManager.p1AxisVertical;
			controllerLookHorizontal 	= mogaControllerManager.p1AxisLookHorizontal;
			controllerLookVertical 		= mogaControllerManager.p1AxisLookVertical;
			controllerL2 				= mogaControllerManager.p1AxisL2;
			controllerR2 				= mogaControllerManager.p1AxisR2;
			aButtonKeyCode 				= mogaControllerManager.p1ButtonA;
			bButtonKeyCode 				= mogaControllerManager.p1ButtonB;
			xButtonKeyCode 				= mogaControllerManager.p1ButtonX;
			yButtonKeyCode 				= mogaControllerManager.p1ButtonY;
			l1ButtonKeyCode 			= mogaControllerManager.p1ButtonL1;
			r1ButtonKeyCode 			= mogaControllerManager.p1ButtonR1;
			upButtonKeyCode 			= mogaControllerManager.p1ButtonDPadUp;
			downButtonKeyCode 			= mogaControllerManager.p1ButtonDPadDown;
			leftButtonKeyCode 			= mogaControllerManager.p1ButtonDPadLeft;
			rightButtonKeyCode 			= mogaControllerManager.p1ButtonDPadRight;
			selectButtonKeyCode			= mogaControllerManager.p1ButtonSelect;
			startButtonKeyCode 			= mogaControllerManager.p1ButtonStart;
			l3ButtonKeyCode 			= mogaControllerManager.p1ButtonL3;
			r3ButtonKeyCode 			= mogaControllerManager.p1ButtonR3;
			l2ButtonKeyCode 		= mogaControllerManager.p1ButtonL2;
			r2ButtonKeyCode 		= mogaControllerManager.p1ButtonR2;
		}

	}
	
	// Update is called once per frame
	void Update () {
		
		if(inputControl == null)
		{
			inputControl 	= FindObjectOfType(typeof(PlatformInputControl)) as PlatformInputControl;
			hudControl 		= FindObjectOfType(typeof(HudControl)) as HudControl;
		}
		
		// A scene without the manager object has no controller to read.
		if (mogaControllerManager != null && mogaControllerManager.isControllerConnected())
		{
			MogaControls();
			// Edge detection: going from disconnected to connected raises the "connected" message
			// once.
			if(lastStateJoy == false)
			{
				lastStateJoy = true;
				showMessageJoyOn = true;
			}

			if(isShownJoyTutorial == false)
			{
				showJoyTutorial = true;
				isShownJoyTutorial = true;
				// Pauses everything driven by scaled time until the full-screen button in OnGUI
				// sets the time scale back to 1.
				Time.timeScale = 0f;
			}
		}
		else
		{
			if(lastStateJoy == true)
			{
				lastStateJoy = false;
				showMessageJoyOff = true;
			}
		}

		//message handler
		if(showMessageJoyOn || showMessageJoyOff || showMessageTouch)
		{
			// Time.deltaTime is scaled, so while the tutorial holds timeScale at 0 the timer does
			// not advance and the message stays up. A flag raised while another message is showing
			// joins the running timer instead of restarting it.
			if(currentTimetoShowMessage < timeToShowMessage)
			{
				currentTimetoShowMessage += Time.deltaTime;
			}
			else
			{
				showMessageJoyOn = false;
				showMessageJoyOff = false;
				showMessageTouch = false;
				currentTimetoShowMessage = 0f;
			}
		}
	 }

	void MogaControls () 
	{			
		if(inputControl != null && hudControl != null)
		{
			// Both vertical axes have their sign flipped before reaching the joysticks, so a stick
			// reading of 0.5 becomes -0.5.
			inputControl.moveJoystick.SetManualPos(Moga_Input.GetAxis(controllerHorizontal),Moga_Input.GetAxis(controllerVertical) * -1);
			inputControl.dirJoystick.SetManualPos(Moga_Input.GetAxis(controllerLookHorizontal),Moga_Input.GetAxis(controllerLookVertical) * -1);

			// GetKey is true on every frame the button is held, so primary fire repeats; the taps
			// below use GetKeyDown and fire once per press.
			if(Moga_Input.GetKey(r2ButtonKeyCode) || Moga_Input.GetKey(xButtonKeyCode))
			{
				hudControl.SendMessage("OnShootPrimary", SendMessageOptions.DontRequireReceiver);
			}


			if(Moga_Input.GetKeyDown(r1ButtonKeyCode) || Moga_Input.GetKeyDown(yButtonKeyCode))
			{
				hudControl.changeWeapon.SendMessage("OnTap", SendMessageOptions.DontRequireReceiver);
			}
			if(Moga_Input.GetKeyDown(l1ButtonKeyCode) || Moga_Input.GetKeyDown(bButtonKeyCode))
			{
				hudControl.changeBomb.SendMessage("OnTap", SendMessageOptions.DontRequireReceiver);
			}

			if(Moga_Input.GetKeyDown(l2ButtonKeyCode) || Moga_Input.GetKeyDown(aButtonKeyCode))
			{
				hudControl.ShootSecondary.SendMessage("OnTap", SendMessageOptions.DontRequireReceiver);
			}
		}
		// This check runs even when the HUD objects are missing. Any held button in a scene whose
		// name contains neither "level_" nor "Bonus" raises the touch-screen message.
		if(Moga_Input.GetKey(aButtonKeyCode) ||
		   Moga_Input.GetKey(bButtonKeyCode) ||
		   Moga_Input.GetKey(xButtonKeyCode) ||
		   Moga_Input.GetKey(yButtonKeyCode) ||
		   Moga_Input.GetKey(l1ButtonKeyCode) ||
		   Moga_Input.GetKey(r1ButtonKeyCode) ||
		   Moga_Input.GetKey(upButtonKeyCode) ||
		   Moga_Input.GetKey(downButtonKeyCode) ||
		   Moga_Input.GetKey(leftButtonKeyCode) ||
		   Moga_Input.GetKey(rightButtonKeyCode) ||
		   Moga_Input.GetKey(selectButtonKeyCode) ||
		   Moga_Input.GetKey(startButtonKeyCode) ||
		   Moga_Input.GetKey(l3ButtonKeyCode) ||
		   Moga_Input.GetKey(r3ButtonKeyCode) ||
		   Moga_Input.GetKey(l2ButtonKeyCode) ||
		   Moga_Input.GetKey(r2ButtonKeyCode))
		{
			if(!Application.loadedLevelName.Contains("level_") && !Application.loadedLevelName.Contains("Bonus"))
			{
				showMessageTouch = true;
			}
		}




	}

	void OnGUI()
	{
		if(showDebugInputInfo)
		{
			string debugString = string.Empty;
			
			// The manager is checked for null first, so the debug box also works in scenes without
			// it.
			bool connected = mogaControllerManager != null && mogaControllerManager.isControllerConnected();
			debugString += "isControllerConnected: " + connected + "\n";
			if(connected)
			{
				debugString += "controllerHorizontal: " + Moga_Input.GetAxis(controllerHorizontal) + "\n";
				debugString += "controllerVertical: " + Moga_Input.GetAxis(controllerVertical) + "\n";
				debugString += "controllerHorizontal: " + Moga_Input.GetAxis(controllerLookHorizontal) + "\n";
				debugString += "controllerVertical: " + Moga_Input.GetAxis(controllerLookVertical) + "\n";
				
				debugString += "r2ButtonKeyCode: " + Moga_Input.GetKey(r2ButtonKeyCode) + "\n";
				debugString += "r1ButtonKeyCode: " + Moga_Input.GetKey(r1ButtonKeyCode) + "\n";
				debugString += "l1ButtonKeyCode: " + Moga_Input.GetKey(l1ButtonKeyCode) + "\n";
				debugString += "l2ButtonKeyCode: " + Moga_Input.GetKey(l2ButtonKeyCode) + "\n";
				
				if(inputControl == null)
				{
					debugString += "inputControl not founded " + "\n";
				}
				else
				{
					debugString += "inputControl founded " + "\n";
				}
			}
			// The box starts at 30% of the screen width and fills the rest; its height is the
			// screen height divided by 1.3, about 77%.
			GUI.Box( new Rect( Screen.width * 0.3f ,0, Screen.width - Screen.width * 0.3f, Screen.height/1.3f ), debugString);
		}
		if(showJoyTutorial)
		{
			//click to skip

			if(GUI.Button(new Rect(0,0,Screen.width,Screen.height),string.Empty))
			{
				Time.timeScale = 1f;
				showJoyTutorial = false;
			}


			// The texture is drawn after the button, so it covers the button visually while the
			// button still takes the click.
			if(mogaControllerManager!=null && mogaControllerManager.isControllerMogaPro())
				GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),joyTutorial);
			else		
				GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),joyTutorial2);
		}



		string message = string.Empty;
		
		// Only one message is drawn per frame; "connected" wins when several flags are set.
		if(showMessageJoyOn)
		{
			message = "\n The Moga joystick is connected";
		}
		else if(showMessageJoyOff)
		{
			message = "\n The Moga joystick is disconnected";
		}
		else if(showMessageTouch)
		{
			message = "\n Use the thouch screen";
		}
		if(message != string.Empty)
		{
			// A box half the screen wide, centred horizontally at the top edge, 10% of the screen
			// high.
			GUI.Box( new Rect( Screen.width/2 - Screen.width * 0.25f ,0, Screen.width * 0.5f, Screen.height * 0.1f ), message);
		}

	}

}
