/*
 * Shows a random tip texture, seeded from milliseconds since startup, and forces a garbage
 * collection. After timeLoading seconds it loads the level named by
 * PlayerStatsController.GetNameLevelSelected.
 */
using UnityEngine;

public class TutorialLoaderController : MonoBehaviour {
	
	public Renderer tip;
	public float timeLoading = 5f;
	public Texture[] texturesTip;
	
	private float currentTime;	
	
	// Use this for initialization
	void Start () {
		Random.seed = Mathf.RoundToInt (Time.realtimeSinceStartup*1000);
		tip.material.mainTexture =texturesTip[Random.Range(0,texturesTip.Length)];		
		System.GC.Collect();
	}
	
	// Update is called once per frame
	void Update () {	
		currentTime += Time.deltaTime;
		
		if(currentTime> timeLoading)
			Application.LoadLevel(PlayerStatsController.GetNameLevelSelected());
	}
}
