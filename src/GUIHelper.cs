using UnityEngine;


/// <summary>
/// This is only an aid to GUI editting. 
/// How it works:
/// Since different devices have different resolutions, doing relative screen - position calculation
/// is a pain. GUIHelper helps you calculate that by using a constant reference screen width (480) and height (320)
/// and converting from the reference screen to the actual resolution.
/// GUIHelper.MakeRelative() sets GUI.matrix so that the GUI is scaled uniformly by the screen height.
/// 
/// Further helpers:
/// GUIHelper.RelRect(10, 10, 100, 100) // -> get a Rect converted from reference coordinates to screen coordinates.
/// GUIHelper.GetSize(); // -> get the reference screen size (480,320)
/// GUIHelper.GetFullscreenRect(); // -> get a rect that covers the screen in the scaled GUI space.
/// GUIHelper.AbsRect(1, 1, 100, 100) -> get a Rect scaled from normalized values by the reference size.
/// 
/// Please note that MakeRelative overwrites whatever you previously did to GUI.matrix. You will have to rebuild it.
/// </summary>
public class GUIHelper
{
	/// <summary>
	/// Reference layout is 480x320; GUI coordinates are written against this size.
	/// </summary>
	private int refScreenX = 480;
	private int refScreenY = 320;
	private static Vector2 referenceSize = new Vector2(480,320);
	
	private bool useRelative = true;
	private static GUIHelper _instance = null;
	private static GUIHelper instance 
	{
		get 
		{
			if (_instance == null)
				_instance = new GUIHelper();
			return _instance;
		}
	}
	
	public static void MakeRelative()
	{
		// Scale depends on height only, so wider screens get extra width instead of stretching;
		// e.g. 640 px height gives 2.
		float scalecoefficient = (float) Screen.height / referenceSize.y;
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(scalecoefficient, scalecoefficient, 1));
	}
	
	public static Vector2 GetSize()
	{
		return referenceSize;
	}
	
	public static Rect GetFullscreenRect()
	{
		float scalecoefficient = (float) Screen.height / referenceSize.y;
		// Width in scaled units; e.g. 1136x640 gives 568x320.
		return new Rect(0,0, (float) Screen.width / scalecoefficient, (float) Screen.height / scalecoefficient );
	}
	
	public static Rect AbsRect(float x, float y, float w, float h)
	{
		return AbsRect(new Rect(x,y,w,h));
	}
	
	/// <summary>
	/// Converts fractions of the reference size into reference coordinates; e.g. x 0.5 gives 240.
	/// </summary>
	public static Rect AbsRect(Rect relrect)
	{		
		return new Rect()
		{
			x = relrect.x * referenceSize.x,
			y = relrect.y * referenceSize.y,
			width = relrect.width * referenceSize.x,
			height = relrect.height * referenceSize.y
		};
	}
	
	/// <summary>
	/// Turns a world object's screen bounds into a rect in the space scaled by MakeRelative.
	/// </summary>
	public static Rect PlaceholderToRect(GameObject placeholder)
	{		
		Bounds bounds  = placeholder.renderer.bounds;
		Vector3 min   = Camera.main.WorldToScreenPoint(bounds.min); // left-down space
		Vector3 max   = Camera.main.WorldToScreenPoint(bounds.max); // left-down space
		
		float minx = min.x;
		float maxy = max.y;
		float width = max.x - min.x;
		float height = maxy - min.y;		
		// Screen space starts at the bottom, GUI at the top, so the top edge is flipped.
		maxy = Screen.height - maxy; // top-left space
	
		
		float coef = (float) Screen.height / referenceSize.y;
		minx /= coef;
		maxy /= coef;
		width /= coef;
		height /= coef;

		return new Rect(minx, maxy, width, height);

	}
	
	public static int getRefScreenX()
	{
		return instance.refScreenX;
	}
	
	public static int getRefScreenY()
	{
		return instance.refScreenY;
	}
	
	public static Rect RelRect(float x, float y, float w, float h)
	{
		return new Rect(relPosX(x),relPosY(y),relPosX(w),relPosY(h));
	}
	
	public static float relPosX(float x)
	{
		if (!instance.useRelative) 
			return x;
		// Stretches each axis on its own, unlike MakeRelative; e.g. x 240 on a 960 px wide screen
		// gives 480.
		return x/instance.refScreenX*Screen.width;
	}
	
	public static float relPosY(float y)
	{
		if (!instance.useRelative) 
			return y;
		return y/instance.refScreenY*Screen.height;
	}
	
	public static float relSize(Vector2 size, string axi)
	{
		if(axi == "y"){
			// The y size grows by the same pixel amount as x, so the aspect ratio is not kept.
			float diffX = size.x/instance.refScreenX*Screen.width - size.x;
			return size.y + diffX;
		}
		else{
			return size.x/instance.refScreenX*Screen.width;
		}
	}
}
