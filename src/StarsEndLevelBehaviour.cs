/*
 * Shows the end-of-level star rank. Ranks 1 to 9 map to one, two or three stars in bronze (1 to
 * 3), silver (4 to 6) or gold (7 to 9), and rank 0 hides all stars. Start applies the rank, and
 * when rankUp is positive it hides the newest star so PlayEffect can reveal it later. Start also
 * freezes each star's animation. PlayEffect shows the given star, replays its animation from the
 * start at normal speed and plays the star sound.
 */
using UnityEngine;

public class StarsEndLevelBehaviour : MonoBehaviour {

    public GameObject star1;
    public GameObject star2;
    public GameObject star3;

    public Texture goldStar;
    public Texture silverStar;
    public Texture bronzeStar;

    public AudioClip soundStar;

	// Use this for initialization
	void Start () {
        SetStars(PlayerStatsController.GetPlayerRank());

        int rank = PlayerStatsController.GetPlayerRank();

        // The hidden star is the last one lit for the rank; for example, rank 5 (two silver) hides
        // star2, and rank 9 hides star3.
        if (rank == 1 || rank == 4 || rank == 7)
        {
            if (PlayerStatsController.rankUp > 0)
            {
                hideItem(star1.gameObject);
            }
        }
        else if (rank == 2 || rank == 5 || rank == 8)
        {
            if (PlayerStatsController.rankUp > 0)
            {
                hideItem(star2.gameObject);
            }
        }
        else if (rank == 3 || rank == 6 || rank == 9)
        {
            if (PlayerStatsController.rankUp > 0)
            {
                hideItem(star3.gameObject);
            }
        }

        // With time 100 and speed 0 the clip is held at that fixed time, so the stars show a still
        // pose instead of playing on load.
        star1.GetComponent<Animation>()["star_level_up_animation"].time = 100;
        star1.GetComponent<Animation>()["star_level_up_animation"].speed = 0;
        star1.GetComponent<Animation>().Play();

        star2.GetComponent<Animation>()["star_level_up_animation"].time = 100;
        star2.GetComponent<Animation>()["star_level_up_animation"].speed = 0;
        star2.GetComponent<Animation>().Play();

        star3.GetComponent<Animation>()["star_level_up_animation"].time = 100;
        star3.GetComponent<Animation>()["star_level_up_animation"].speed = 0;
        star3.GetComponent<Animation>().Play();

    }

    /// <summary>
    /// Each branch is a separate if. A level outside 0 to 9 changes nothing, which leaves every
    /// star visible with its current texture.
    /// </summary>
    public void SetStars(int level)
    {
        if (level == 0)//sem estrelas
        {
            hideItem(star1);
            hideItem(star2);
            hideItem(star3);
        }

        if (level == 1)//1 star bronze
        {
            // Stars above the count are hidden, not retextured.
            star1.renderer.material.mainTexture = bronzeStar;
            hideItem(star2);
            hideItem(star3);
        }

        if (level == 2)//2 star bronze
        {
            star1.renderer.material.mainTexture = bronzeStar;
            star2.renderer.material.mainTexture = bronzeStar;
            hideItem(star3);
        }

        if (level == 3)//3 star bronze
        {
            star1.renderer.material.mainTexture = bronzeStar;
            star2.renderer.material.mainTexture = bronzeStar;
            star3.renderer.material.mainTexture = bronzeStar;
        }

        if (level == 4)//1 star silver
        {
            star1.renderer.material.mainTexture = silverStar;
            hideItem(star2);
            hideItem(star3);
        }

        if (level == 5)//2 star silver
        {
            star1.renderer.material.mainTexture = silverStar;
            star2.renderer.material.mainTexture = silverStar;
            hideItem(star3);
        }

        if (level == 6)//3 star silver
        {
            star1.renderer.material.mainTexture = silverStar;
            star2.renderer.material.mainTexture = silverStar;
            star3.renderer.material.mainTexture = silverStar;
        }

        if (level == 7)//1 star gold
        {
            star1.renderer.material.mainTexture = goldStar;
            hideItem(star2);
            hideItem(star3);
        }

        if (level == 8)//2 star gold
        {
            star1.renderer.material.mainTexture = goldStar;
            star2.renderer.material.mainTexture = goldStar;
            hideItem(star3);
        }

        if (level == 9)//3 star gold
        {
            star1.renderer.material.mainTexture = goldStar;
            star2.renderer.material.mainTexture = goldStar;
            star3.renderer.material.mainTexture = goldStar;
        }
    }

    /// <summary>
    /// A numStar outside 1 to 3 reveals nothing but still plays soundStar.
    /// </summary>
    public void PlayEffect(int numStar)
    {
        if (numStar == 1)
        {
            showItem(star1.gameObject);
            // Time 0 with speed 1 undoes the freeze set in Start, so the clip plays from its
            // beginning.
            star1.GetComponent<Animation>()["star_level_up_animation"].time = 0;
            star1.GetComponent<Animation>()["star_level_up_animation"].speed = 1;
            star1.GetComponent<Animation>().Play();
        }
        else if (numStar == 2)
        {
            showItem(star2.gameObject);
            star2.GetComponent<Animation>()["star_level_up_animation"].time = 0;
            star2.GetComponent<Animation>()["star_level_up_animation"].speed = 1;
            star2.GetComponent<Animation>().Play();
        }
        else if (numStar == 3)
        {
            showItem(star3.gameObject);
            star3.GetComponent<Animation>()["star_level_up_animation"].time = 0;
            star3.GetComponent<Animation>()["star_level_up_animation"].speed = 1;
            star3.GetComponent<Animation>().Play(); 
        }

        AudioManager.PlaySFX(this.soundStar, false);
    }

    /// <summary>
    /// Disables the item's renderers, including those of its children, and its collider. The object
    /// stays active, so showItem can undo this.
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

    /// <summary>
    /// Mirrors hideItem by re-enabling every renderer under the item, including any hidden for
    /// other reasons.
    /// </summary>
    void showItem(GameObject item)
    {
        Renderer[] rendererChildren = item.GetComponentsInChildren<Renderer>();
        for (int i = 0; i < rendererChildren.Length; i++)
        {
            rendererChildren[i].enabled = true;
        }

        if (item.GetComponent<Renderer>() != null)
        {
            item.GetComponent<Renderer>().enabled = true;
        }

        if (item.GetComponent<Collider>() != null)
        {
            item.GetComponent<Collider>().enabled = true;
        }
    }
}
