/*
 * Shows the collected keys on the bonus-level button and unlocks the button when all keys are
 * held. Start lights one key renderer per key collected. With a full set it also hides the lock
 * and the key group and shows the glow and prompt; otherwise it hides the glow and prompt. A touch
 * with a full set resets the keys, saves and fades to the loading scene; without one it enables
 * the tip display.
 */
using UnityEngine;

public class BonusLevelBehaviour : MonoBehaviour {

    public Renderer[] keys;
    public Renderer lockIcon;
    public GameObject allKeys;
    public Renderer glow;
    public Renderer getTheTrain;

	// Use this for initialization
	void Start () 
    {
        for (int i = 0; i < this.keys.Length; i++)
        {
            this.keys[i].enabled = false;
        }

        // countKey must not exceed keys.Length or indexing throws; for example, countKey 2 lights
        // keys[0] and keys[1], and the rest stay off from the loop above.
        for (int i = 0; i < PlayerStatsController.countKey; i++)
        {
            this.keys[i].enabled = true;
        }

        if (PlayerStatsController.countKey == PlayerStatsController.MaxKeys)
        {
            this.lockIcon.enabled = false;
            this.glow.enabled = true;
            hideItem(this.allKeys);
            this.getTheTrain.enabled = true;
        }
        else
        {
            this.glow.enabled = false;
            this.getTheTrain.enabled = false;
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTouchExit()
    {
        if (PlayerStatsController.countKey == PlayerStatsController.MaxKeys)
        {
            this.GetComponent<TipDisplayOnTouch>().active = false;

            PlayerStatsController.SetNameLevelSelected("Bonus");

            PlayerStatsController.ResetKeys();
            PlayerStatsController.Save();
            FadeManager.FadeToLevel("TipLoading");
        }
        else
        {
            this.GetComponent<TipDisplayOnTouch>().active = true;
        }
    }

    /// <summary>
    /// Disables the item's own renderer, every child renderer and its collider, so it can no longer
    /// be seen or touched while the object itself stays active.
    /// </summary>
    void hideItem(GameObject item)
    {
        Renderer[] rendererChildren = item.GetComponentsInChildren<Renderer>();
        for (int i = 0; i < rendererChildren.Length; i++)
        {
            rendererChildren[i].enabled = false;
        }

        if (item.GetComponent<Renderer>() != null)
        {
            item.GetComponent<Renderer>().enabled = false;
        }

        if (item.GetComponent<Collider>() != null)
        {
            item.GetComponent<Collider>().enabled = false;
        }
    }
}
