// Stands in for the MOGA game controller plugin (Moga_Input, Moga_ControllerManager): a controller that is never connected.
using UnityEngine;

public class Moga_Input
{
	public static void RegisterMogaController()
	{
	}

	public static float GetAxis(string axisName)
	{
		return 0f;
	}

	public static bool GetKey(KeyCode key)
	{
		return false;
	}

	public static bool GetKeyDown(KeyCode key)
	{
		return false;
	}
}

/// <summary>
/// The scene object "MogaControllerManager": player one's axis names and buttons.
/// </summary>
public class Moga_ControllerManager : MonoBehaviour
{
	public string p1AxisHorizontal = "Moga P1 Horizontal";
	public string p1AxisVertical = "Moga P1 Vertical";
	public string p1AxisLookHorizontal = "Moga P1 Look Horizontal";
	public string p1AxisLookVertical = "Moga P1 Look Vertical";
	public string p1AxisL2 = "Moga P1 L2";
	public string p1AxisR2 = "Moga P1 R2";

	public KeyCode p1ButtonA;
	public KeyCode p1ButtonB;
	public KeyCode p1ButtonX;
	public KeyCode p1ButtonY;
	public KeyCode p1ButtonL1;
	public KeyCode p1ButtonR1;
	public KeyCode p1ButtonL2;
	public KeyCode p1ButtonR2;
	public KeyCode p1ButtonL3;
	public KeyCode p1ButtonR3;
	public KeyCode p1ButtonDPadUp;
	public KeyCode p1ButtonDPadDown;
	public KeyCode p1ButtonDPadLeft;
	public KeyCode p1ButtonDPadRight;
	public KeyCode p1ButtonSelect;
	public KeyCode p1ButtonStart;

	public bool isControllerConnected()
	{
		return false;
	}

	public bool isControllerMogaPro()
	{
		return false;
	}
}
