using UnityEngine;

/// <summary>
/// A simple script that fades the screen out by raising
/// the alpha of the GUITexture on its game object.
/// </summary>

public class FadeScript : MonoBehaviour
{
	private float time = 0.5f;
	
	private GUITexture gt;
	private float _alpha;
	
	private bool fadeOut;

	void Start()
	{
		gt = (GUITexture)gameObject.GetComponent(typeof(GUITexture));
		FadeOut();
	}

	void Update()
	{
		if(fadeOut)
		{
			// Eases toward opaque, covering about Time.deltaTime/0.5 of the gap each frame.
			_alpha = Mathf.Lerp(_alpha, 1f, Time.deltaTime/time);
			// A grey 0.5 tint on a GUITexture shows the texture at its normal color.
			gt.color = new Color(0.5f, 0.5f, 0.5f, _alpha );
		}
		
	}

	public void FadeOut()
	{
		fadeOut = true;
	}

}
