/*
 * Shows an armor level by swapping the main texture on three heart objects. Level n gives the
 * first n hearts the iron texture and the rest the off texture, and Start resets the display to
 * level 0.
 */
using UnityEngine;

public class ArmorDisplayBehaviour : MonoBehaviour {

	public GameObject heart1;
	public GameObject heart2;
	public GameObject heart3;
	public Texture heartOff;
	public Texture heartIron;


	void Start () {
		SetArmor(0);
	}

	/// <summary>
	/// Levels outside 0 to 3 match no branch, so the hearts keep whatever textures they already
	/// had.
	/// </summary>
	public void SetArmor(int level){
		if (level == 1) {
			this.heart1.renderer.material.mainTexture = this.heartIron;
			this.heart2.renderer.material.mainTexture = this.heartOff;
			this.heart3.renderer.material.mainTexture = this.heartOff;

		} else if (level == 2) {
			this.heart1.renderer.material.mainTexture = this.heartIron;
			this.heart2.renderer.material.mainTexture = this.heartIron;
			this.heart3.renderer.material.mainTexture = this.heartOff;

		} else if (level == 3) {
			this.heart1.renderer.material.mainTexture = this.heartIron;
			this.heart2.renderer.material.mainTexture = this.heartIron;
			this.heart3.renderer.material.mainTexture = this.heartIron;

		} else if (level == 0) {
			this.heart1.renderer.material.mainTexture = this.heartOff;
			this.heart2.renderer.material.mainTexture = this.heartOff;
			this.heart3.renderer.material.mainTexture = this.heartOff;
		}
	}
}
