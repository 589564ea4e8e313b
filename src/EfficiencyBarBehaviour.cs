using UnityEngine;

/// <summary>
/// Places an indicator along a 0..1 local x range: 0.5 means equal effectivity, lower leans ninja,
/// higher leans alien.
/// </summary>
public class EfficiencyBarBehaviour : MonoBehaviour {
	public GameObject indicator;
	
	private Vector3 middlePosition;
	private Vector3 newPosition;
	
	private float valueEffectivity;
	private float xPositionMax;
	private float positionZero;
	private float positionMax;

	// Use this for initialization
	void Start () {
	
		// Must run before SetEffetivity; until Start runs positionMax is 0 and the indicator's y
		// and z are unset.
		positionMax = 1;
		
		newPosition = indicator.transform.localPosition;
	}
	
	public void SetEffetivity(WeaponBase weapon)
	{
		if(weapon.ninjaEfectivity > weapon.alienEfectivity)
		{
			valueEffectivity = weapon.ninjaEfectivity - weapon.alienEfectivity;
			
			// The ninja side spans half the bar: a difference equal to efectivityMAX moves the
			// indicator from 0.5 to 0.
			valueEffectivity = valueEffectivity*(positionMax/2)/WeaponBase.efectivityMAX;
			
			newPosition.x = (positionMax/2) - valueEffectivity;
			
			indicator.transform.localPosition = newPosition;
		}
			
		
		if(weapon.ninjaEfectivity < weapon.alienEfectivity)
		{
			valueEffectivity = weapon.alienEfectivity - weapon.ninjaEfectivity;
			// This side scales by the full positionMax, not half, so a difference of half of
			// efectivityMAX already reaches the end; past that the indicator stays at the end.
			valueEffectivity = (valueEffectivity*positionMax)/WeaponBase.efectivityMAX;
			
			if((valueEffectivity+0.5f) < 1)
			{
				newPosition.x = (valueEffectivity+0.5f);
			}
			else
			{
				newPosition.x = positionMax;
			}
			
			indicator.transform.localPosition = newPosition;
		}

		if(weapon.ninjaEfectivity == weapon.alienEfectivity)
		{
			newPosition.x = 0.5f;
			indicator.transform.localPosition = newPosition;
		}
		
	}
}
