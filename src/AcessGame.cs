/*
 * On tap, records the object's position; on touch exit, opens the iOS or Android URL only if the
 * object has not moved in between, so a drag opens nothing.
 */
using UnityEngine;

public class AcessGame : MonoBehaviour {

    public string urlAndroid;
    public string urlIphone;
    private Vector3 positionBanner;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTap()
    {
        this.positionBanner = this.transform.position;
    }

    void OnTouchExit()
    {
        if (this.positionBanner == this.transform.position)
        {
            Application.OpenURL(PlatformManager.getPlatformTarget() == PlatformTarget.IOS ? urlIphone : urlAndroid);
        }
    }
}
