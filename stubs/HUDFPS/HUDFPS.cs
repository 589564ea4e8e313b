// Stands in for HUDFPS, the frames-per-second display script: only the measure, from Time; nothing is drawn.
using UnityEngine;

/// <summary>
/// Counts the frames of each half second of real time (Time.realtimeSinceStartup); fps is the
/// rate of the last full interval (0 until the first one is over).
/// </summary>
public class HUDFPS : MonoBehaviour
{
	public float fps = 0.0f;
	
	private float updateInterval = 0.5f;
	private int frames = 0;
	private float intervalStart;
	
	void Start()
	{
		intervalStart = Time.realtimeSinceStartup;
	}
	
	// The check comes before the count, so an interval holds the frames from its start up to, not
	// including, the frame that ends it: 15 frames of 1/30 s give 30.
	void Update()
	{
		float elapsed = Time.realtimeSinceStartup - intervalStart;
		if (elapsed >= updateInterval) {
			fps = frames / elapsed;
			frames = 0;
			intervalStart = Time.realtimeSinceStartup;
		}
		frames++;
	}
}
