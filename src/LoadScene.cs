using UnityEngine;

public class LoadScene : MonoBehaviour 
{
	public string sceneToLoad;
	public bool loadNextScene = false;
	public static int standAloneScene = -1;//if specified as a scene in build order, then the loader will know to load the desired level

	private float ttl;
	public float waitSeconds = 1f;


	void Start () 
	{
		ttl = waitSeconds;
	}

	// Update is called once per frame
	void LateUpdate () 
	{
		ttl -= Time.deltaTime;
		// The loader waits while a level is still loading or time remains.
		if( Application.isLoadingLevel || ttl > 0f ) return;



		RunStandAloneScene.jumpToLoader = false;

		if (standAloneScene < 0) 
		{
			// An empty scene name falls back to the next build index.
			if( !loadNextScene && sceneToLoad != string.Empty ) FadeManager.FadeToLevel(sceneToLoad);
			else Application.LoadLevel(Application.loadedLevel + 1);
		}
		else
		{
			Application.LoadLevel (standAloneScene);
		}
	}
}
