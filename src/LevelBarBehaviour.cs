/*
 * Draws a stat bar by scaling barOn along x in proportion to a value divided by a category maximum
 * chosen in Start. The two-argument overload also scales barMax to mark a second value.
 */
using UnityEngine;

public class LevelBarBehaviour : MonoBehaviour {
	
	public GameObject barOn;
	public GameObject barOff;
	public GameObject barMax;
	
	public BarCategory barCategory;
	public enum BarCategory{
		Damage,
		FireRate,
		Range,
		Speed,
		Push		
	}
	
	private Vector3 maxSizeBar;
	
	private float maxValueBar;
	
	// Use this for initialization
	void Start () {
	// The scale barOn has in the editor counts as full length, so SetBarLevel needs Start to have
	// run first.
	maxSizeBar = barOn.transform.localScale;
	
	switch(barCategory){
	case BarCategory.Damage:
			maxValueBar =  WeaponBase.fireDamageMAX;
	break;
	case BarCategory.FireRate:
			maxValueBar =  WeaponBase.fireRateMAX;
	break;
	case BarCategory.Range:
			maxValueBar =  WeaponBase.fireRangeMAX;
	break;
	case BarCategory.Speed:
			maxValueBar =  RiderBehaviour.speedMAX;
	break;
	case BarCategory.Push:
			maxValueBar =  RiderBehaviour.pushMAX;
	break;
	
	}
	
	
	
	}
	
	public void SetBarLevel(float valueBar){
		// Example: a full x scale of 2, a maximum of 10 and a value of 5 give an x scale of 1,
		// which is half length. A maxValueBar of zero divides by zero.
		float resultSizeBar = (maxSizeBar.x * valueBar)/maxValueBar;
		Vector3 tempSizeBar = maxSizeBar;
		tempSizeBar.x = resultSizeBar;
		barOn.transform.localScale = tempSizeBar;
		barMax.renderer.enabled = false;
		
	}
	
	public void SetBarLevel(float valueBar, float maxValue){
		float resultSizeBar = (maxSizeBar.x * valueBar)/maxValueBar;
		Vector3 tempSizeBar = maxSizeBar;
		tempSizeBar.x = resultSizeBar;
		barOn.transform.localScale = tempSizeBar;
		
		barMax.renderer.enabled = true;
				resultSizeBar = (maxSizeBar.x * maxValue)/maxValueBar;
		 tempSizeBar = maxSizeBar;
		tempSizeBar.x = resultSizeBar;
		barMax.transform.localScale = tempSizeBar;
		
	}
	
	
	public void hideBar(){
		barOn.renderer.enabled = false;
		barOff.renderer.enabled = false;
	
	}
	
	public void showBar(){
		barOn.renderer.enabled = true;
		barOff.renderer.enabled = true;
	
	}
}
