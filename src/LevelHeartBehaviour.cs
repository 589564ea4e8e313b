/*
 * Shows the current rider's ironHearts count as three heart icons, turning hearts silver from the
 * first one onward. RefreshHeart reads the rider again and can be called after the rider changes.
 */
using UnityEngine;

public class LevelHeartBehaviour : MonoBehaviour {
	
	public CowboyBehaviour cowboy;
	
	public GameObject heart1;
	public GameObject heart2;
	public GameObject heart3;
	
	public Texture redHeart;
	public Texture silverHeart;
	
	
	// Use this for initialization
	void Start () {
		RefreshHeart();
	}
	
	public void RefreshHeart(){
		RiderBehaviour currentRider=  PropsController.GetCurrentRider(true);
		// With no current rider, the icons keep the textures they already have.
		if(currentRider !=null){
			SetHeart(currentRider.ironHearts);	
		}
		
	}
	
	/// <summary>
	/// Levels 0 to 3 map to that many silver hearts. Any other value leaves the textures unchanged.
	/// </summary>
	private void SetHeart(int level){
		if(level == 0){
			heart1.renderer.material.mainTexture  = redHeart;			
			heart2.renderer.material.mainTexture = redHeart;
			heart3.renderer.material.mainTexture = redHeart;
		}else if(level == 1){
			heart1.renderer.material.mainTexture  = silverHeart;		
			heart2.renderer.material.mainTexture = redHeart;
			heart3.renderer.material.mainTexture = redHeart;
		}else if(level == 2){
			heart1.renderer.material.mainTexture  = silverHeart;		
			heart2.renderer.material.mainTexture = silverHeart;
			heart3.renderer.material.mainTexture = redHeart;
		}else if(level == 3){
			heart1.renderer.material.mainTexture  = silverHeart;		
			heart2.renderer.material.mainTexture = silverHeart;
			heart3.renderer.material.mainTexture = silverHeart;
		}
	}
}
