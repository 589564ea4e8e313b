// Stands in for HUDFPS, the frames-per-second display script: only the measure, from Time; nothing is drawn.
using UnityEngine;

/// <summary>
/// Counts the frames of each updateInterval of real time; fps is the rate of the last full interval
/// (0 until the first one is over).
/// </summary>
public class HUDFPS : MonoBehaviour
{
	public float updateInterval = 0.5f;
	public float fps = 0.0f;
	
	private int frames = 0;
	private float intervalStart;
	
	void Start()
	{
		intervalStart = Time.realtimeSinceStartup;
	}
	
	void Update()
	{
		frames++;
		float elapsed = Time.realtimeSinceStartup - intervalStart;
		if (elapsed >= updateInterval) {
			fps = frames / elapsed;
			frames = 0;
			intervalStart = Time.realtimeSinceStartup;
		}
	}
}
