/*
 * Pickup that drifts toward the cowboy when near and applies its rewards once close enough, then
 * destroys itself. Start tags the object and, for a hidden weapon, instantiates the weapon
 * recorded in PlayerStatsController as an enlarged child model, destroying the pickup when none is
 * made. UsePowerUp grants the XP, money, bonus kill, key, chili effect and weapon this pickup is
 * set up for.
 */
using UnityEngine;

/**
 * Power-Up
 *
 * Indica o comportamento do extra que vai ser pego pelo player.
 **/
[AddComponentMenu("zalveDor/PowerUp")]
public class PowerUpBehaviour : MonoBehaviour
{
	/**
	 * Collecting_EFX
	 *
	 * O EFX que vai ser mostrado quando o powerup for pego
	 **/
	public GameObject getEFX;
	
	/**
	 * moneyWon, XPWon, timePower;
	 *
	 * Os ganhos caso seja acumulado
	 **/
	public int moneyWon;
	public float XPWon;
	public float timePower;
	public bool isHiddenWeapon;
	public bool isBonusKill;
	public bool isKey;
	public WeaponBase weaponInstance { get; private set; }
	public bool isPower;

	public AudioClip soundToPlay;
	
	private Vector3 originalScale;
	
	private CowboyBehaviour cowboy;

	public float attractionRadius = 5.0f;
	public float attractionVelocity = 2.0f;
	public float distanceToUse = 0.3f;
	public const float maxAttractiveVelocity = 10.0f;
	
	void Start(){
		if(isHiddenWeapon || isKey)
		{
			if(PlayerStatsController.survivorMode)
			{
				Destroy(gameObject);
			}
		}


		gameObject.tag = "PowerUp";
		
		cowboy = FindObjectOfType(typeof(CowboyBehaviour)) as CowboyBehaviour;
		
		if(isHiddenWeapon){
			// Stays -1 when there is no recorded hidden weapon, and only an index of 0 or more
			// leads to an instance.
			int index = -1;
			PropsBehaviour prop = PlayerStatsController.hiddenWeapon;
			if(prop){
				index = PropsController.GetPropIndex(prop.propName, prop.type);
			}
			
			if(index >= 0){
				if(prop.type == PropType.PROP_SPECIALWEAPON){
					weaponInstance = PropsController.InstantiateSpecialWeapon(index);
					}else
					if(prop.type == PropType.PROP_CONSUMWEAPON){
					weaponInstance = PropsController.InstantiateConsumableWeapon(index);
					}
				}
				
			if(weaponInstance){
				weaponInstance.transform.parent = transform;
				// Kept so UsePowerUp can undo the 1.5x display scale applied below.
				originalScale =  weaponInstance.transform.localScale;
				
				if(prop.type == PropType.PROP_SPECIALWEAPON){
					weaponInstance.transform.localPosition = Vector3.up;
					}else{
					weaponInstance.transform.localPosition = Vector3.zero;
					}
				
				weaponInstance.transform.localScale = originalScale * 1.5f;
				weaponInstance.transform.localEulerAngles = new Vector3(90,0,0);
				Debug.Log("WeaponInstantiate");
				}else{
				Destroy(gameObject);
				}
				
			}
	}
	
	void Update()
	{
		// With both values at zero the pickup neither moves nor gets collected here.
		if (attractionRadius > 0 || distanceToUse > 0)
		{
			Vector3 player = CowboyInGameControl.instance.cowboy.transform.position;
			// The player's height is replaced by the pickup's, so only horizontal distance counts.
			player.y = transform.position.y;

			float dist = Vector3.Distance (transform.position, player);
			if (dist < distanceToUse)
			{
				UsePowerUp ();
			}
			else if (dist < attractionRadius && dist > 0)
			{
				// Worked example: with radius 5 and velocity 2, a distance of 2.5 becomes 0.5 and
				// the speed is 2*dt/0.25 = 8*dt. At a distance of 1 it would be 50*dt, which is
				// clamped to 10*dt. The dist > 0 test keeps the division from reaching zero.
				dist /= attractionRadius;

				float speed = attractionVelocity * Time.deltaTime/(dist*dist);
				speed = Mathf.Clamp (speed, 0.1f * Time.deltaTime, PowerUpBehaviour.maxAttractiveVelocity * Time.deltaTime);

				Vector3 direc = (player - transform.position).normalized;
				direc *= speed;

				transform.Translate (direc, Space.World);
			}
		}
	}

	
	public void UsePowerUp()
	{
		if(soundToPlay != null){
			// Reads as (not chilly and isPower) or not isPower. Other pickups always play their
			// sound, but a power pickup stays silent while the chili effect is already running.
			if(!cowboy.inChillyEffect && isPower || !isPower)
				AudioManager.PlaySFX(soundToPlay,false);
		}
		
		if(XPWon > 0){
			PlayerStatsController.AddXP(XPWon);
		}
		
		if(moneyWon > 0){
			PlayerStatsController.IncreaseMoney(moneyWon);
		}
		
		if(isBonusKill){
			PlayerStatsController.AddBonusKill();
			CowboyInGameControl.instance.ReportBonusKill();
		}
		
		if (getEFX) {
			ReusableObjectBehaviour reusableEFX = getEFX.GetComponent<ReusableObjectBehaviour>();
			// A pooled effect is fetched from ReusableObjectManager; without that component a
			// fresh copy is instantiated.
			if(reusableEFX)
				ReusableObjectManager.GetObject(reusableEFX, transform.position);
			else
				Instantiate (getEFX,transform.position,transform.rotation);
		}

		if (isKey)
		{
			PlayerStatsController.AddBonusKey();
		}

		if(isPower)
		{
			cowboy.SetChileEffect(timePower);
		}
		
		if(weaponInstance != null){
			PropsBehaviour prop = weaponInstance.GetComponent<PropsBehaviour>();
			
			prop.Unlock();
			prop.HaveIt();
			
			prop.FoundIt();
			
			prop.GetMore(PlayerStatsController.hiddenWeaponAmmo);
			prop.SaveToDisk();
			
			weaponInstance.transform.localScale = originalScale;
			// The weapon is unparented so that the Destroy at the end, which removes the pickup
			// and its children, does not take the weapon with it.
			weaponInstance.transform.parent = null;
			
			if(prop.type == PropType.PROP_SPECIALWEAPON){
				CowboyInGameControl.instance.cowboy.LoadPrimaryWeapon(weaponInstance);
				}
			
			if(prop.type == PropType.PROP_CONSUMWEAPON){
				CowboyInGameControl.instance.cowboy.LoadSecondaryWeapon(weaponInstance);	
				}
			
			CowboyInGameControl.instance.hud.UpdateWeaponsStatus();
			PlayerStatsController.confirmFindWeapon();
			LogEvents.logFindWeapon(prop.propName);
			}
		
		Destroy (gameObject);
	}
}
