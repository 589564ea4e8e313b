/*
 * Shows the player's rank as three star icons, read once in Start. SetStars is public, so the
 * display can be set again later.
 */
using UnityEngine;

public class LevelStarsBehaviour : MonoBehaviour {
	
	public GameObject star1;
	public GameObject star2;
	public GameObject star3;
	
	public Texture offStar;
	public Texture goldStar;
	public Texture silverStar;
	public Texture bronzeStar;
	
	// Use this for initialization
	void Start () {
			SetStars(PlayerStatsController.GetPlayerRank());
	}
	
	/// <summary>
	/// Ranks come in three tiers of three: 1 to 3 are bronze, 4 to 6 silver and 7 to 9 gold. Each
	/// tier starts again at one lit star with the rest off. For example, rank 5 is silver with two
	/// lit stars and one off. Rank 0 turns all stars off, and values outside 0 to 9 leave the
	/// textures as they were.
	/// </summary>
	public void SetStars(int level){
		if(level == 0){
			star1.renderer.material.mainTexture  = offStar;			
			star2.renderer.material.mainTexture = offStar;
			star3.renderer.material.mainTexture = offStar;
		}else if(level == 1){
			star1.renderer.material.mainTexture  = bronzeStar;		
			star2.renderer.material.mainTexture = offStar;
			star3.renderer.material.mainTexture = offStar;
		}else if(level == 2){
			star1.renderer.material.mainTexture  = bronzeStar;		
			star2.renderer.material.mainTexture = bronzeStar;
			star3.renderer.material.mainTexture = offStar;
		}else if(level == 3){
			star1.renderer.material.mainTexture  = bronzeStar;		
			star2.renderer.material.mainTexture = bronzeStar;
			star3.renderer.material.mainTexture = bronzeStar;
		}else if(level == 4){
			// Entering a new tier drops back to one lit star, so rank 4 shows fewer stars than
			// rank 3.
			star1.renderer.material.mainTexture  = silverStar;		
			star2.renderer.material.mainTexture = offStar;
			star3.renderer.material.mainTexture = offStar;
		}else if(level == 5){
			star1.renderer.material.mainTexture  = silverStar;		
			star2.renderer.material.mainTexture = silverStar;
			star3.renderer.material.mainTexture = offStar;
		}else if(level == 6){
			star1.renderer.material.mainTexture  = silverStar;		
			star2.renderer.material.mainTexture = silverStar;
			star3.renderer.material.mainTexture = silverStar;
		}else if(level == 7){
			star1.renderer.material.mainTexture  = goldStar;		
			star2.renderer.material.mainTexture = offStar;
			star3.renderer.material.mainTexture = offStar;
		}else if(level == 8){
			star1.renderer.material.mainTexture  = goldStar;		
			star2.renderer.material.mainTexture = goldStar;
			star3.renderer.material.mainTexture = offStar;
		}else if(level == 9){
			star1.renderer.material.mainTexture  = goldStar;		
			star2.renderer.material.mainTexture = goldStar;
			star3.renderer.material.mainTexture = goldStar;
		}
	}
}
