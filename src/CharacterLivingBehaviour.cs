using UnityEngine;

/// <summary>
/// Specialized CharacterBehaviour with a life bar.
/// </summary>
public class CharacterLivingBehaviour : CharacterBehaviour
{	
	public float maxLife;
	public bool useSqrDamageDecay;
	public float maxDamage;
	public float damageDecay;
	public AudioClip[] soundDamage;
	public AudioClip soundDie;
	public AudioChuckBehaviour audioChuck;
	public GameObject deadGroundEfx;
	private float timeLastSound = 0;	
	private float startTimeSound;
	public float timeToWaitOuthSound = 0.5f;
	
	public float currentLife { get; private set; }
	
	public LivingStates currentLivingState{ get; protected set; }

	public float currentDamage { get; protected set; }

	public float timerChillyEffect { get; protected set; }

	public bool inChillyEffect {get; protected set; }
	
	public bool invencible;
	
	protected virtual void Start()
	{
		startTimeSound = Time.realtimeSinceStartup;
		
		currentLivingState=LivingStates.IDLE;

		FillFullLife();
		
		if(Application.loadedLevelName!="SelectLevel" && Application.loadedLevelName!="Shop")
		{
            AdMobStarter.instance.LoadInterstitial();
		}
	}

	public void ApplyExtraLife(float amount) {
		maxLife =  maxLife +amount;
	}

	public void ApplyLifeFactor(float factor) {
		maxLife = maxLife * factor;
	}

	public void ApplySpeedFactor(float factor) {
		movement.maxForwardSpeed = movement.maxForwardSpeed * factor;
		movement.maxBackwardsSpeed =  movement.maxBackwardsSpeed * factor;
		movement.maxSidewaysSpeed = movement.maxSidewaysSpeed * factor;
	}

	/// <summary>
	/// Divides by the same factor that ApplySpeedFactor multiplied by, so calls must be paired with
	/// identical factors; zero is never valid.
	/// </summary>
	public void RemoveSpeedFactor(float factor) {
		movement.maxForwardSpeed = movement.maxForwardSpeed / factor;
		movement.maxBackwardsSpeed =  movement.maxBackwardsSpeed / factor;
		movement.maxSidewaysSpeed = movement.maxSidewaysSpeed / factor;
	}

	public void SetChileEffect(float timer) {
		timerChillyEffect = timer;
		inChillyEffect = true;
	}

	public void FillFullLife() {
		currentLife=maxLife;
	}

	/// <summary>
	/// Gets a value indicating if the character is currently running.
	/// Customize for the specific character workings.
	/// </summary>
	/// <returns><c>true</c> if is running; otherwise, <c>false</c>.</returns>
	public virtual bool isRunning() {
		return false;
	}

	protected override void Update() {

		base.Update ();

		// Once dying or dead, movement state and damage decay are frozen; this relies on DYING and
		// DEAD being ordered last in LivingStates.
		if(currentLivingState >= LivingStates.DYING)
			return;

		// Jumping is checked first, so a character at zero life does not start dying until it
		// lands.
		if(IsJumping()) {
			currentLivingState=LivingStates.JUMPING;
		} 
		else if(currentLife==0 && !invencible) {
			// The DYING check here is always true because of the early return above, so this block
			// runs once per death.
			if(currentLivingState != LivingStates.DYING) {
				canControl=false;
				BroadcastMessage("OnDying");
				currentLivingState=LivingStates.DYING;
			}
			AudioManager.PlaySFX(soundDie, false);

			if(deadGroundEfx) {
				ReusableObjectManager.GetObject(deadGroundEfx, transform.position, Vector3.up);
			}
		}
		else if(GetDirection().sqrMagnitude>0.1f) {
			if(isRunning()) {
				currentLivingState=LivingStates.RUNNING;
			}
			else {
				currentLivingState=LivingStates.WALKING;
			}
		}
		else {
			currentLivingState=LivingStates.IDLE;
		}

		if(useSqrDamageDecay) {
			// Decay is proportional to the current damage, so it falls off exponentially and never
			// reaches zero on its own; e.g. decay 2, maxDamage 4, damage 0.8 loses 0.4 per second
			// at first.
			currentDamage -= (damageDecay/maxDamage)*Time.deltaTime*currentDamage;
		}
		else {
			// Linear decay: damageDecay/maxDamage per second, e.g. decay 2 and maxDamage 4 clear a
			// full damage of 1 in 2 seconds.
			currentDamage -= Time.deltaTime*damageDecay/maxDamage;
		}
		
		//make sure damage amounts to 0 when player is ok
		if(currentDamage < 0) {
			currentDamage=0;
		}
	}

	/// <summary>
	/// Tell the controller that the current animation has ended
	/// and perform transitions accordingly.
	/// This avoids race conditions between the Update() and the
	/// animation system.
	/// Return true to block animation (i.e. state has change and
	/// the given animation should be discarded).
	/// </summary>
	public virtual bool OnAnimationOver()
	{
		//it is time to die
		if(currentLivingState==LivingStates.DYING) {
			currentLivingState=LivingStates.DEAD;
			BroadcastMessage("OnDead");
			return true;
		}
		
		return false;
	}

	public void ApplyDamage (float lifeTaken)
	{
		// No damage is taken while the chilly effect is active, not even to damage or life.
		if(inChillyEffect) {
			return;
		}
		if(lifeTaken <= 0)
			return;
		// Damage is normalized to 0..1: a hit of maxDamage or more fills it.
		currentDamage += lifeTaken/maxDamage;
		
		if(currentDamage > 1) {
			currentDamage=1;
		}
		
		currentLife -= lifeTaken;
		
		if(currentLife < 0) {
			currentLife=0;
		}
		
		// Hurt sounds are throttled: one plays only if more than timeToWaitOuthSound real seconds
		// passed since the last one, and that window restarts only when a sound plays.
		timeLastSound = Time.realtimeSinceStartup - startTimeSound;
		if(timeLastSound > timeToWaitOuthSound) {
			startTimeSound = Time.realtimeSinceStartup;
			
			// soundDamage must be non-empty, because Random.Range on ints excludes the upper bound
			// and an empty array has no index to pick.
			AudioManager.PlaySFX(soundDamage[Random.Range(0, soundDamage.Length)], false);
			audioChuck.canPlay = false;
		}
	}

	public float GetNormalizedLife ()
	{
		// Gives 0..1 while maxLife is positive; ApplyLifeFactor and ApplyExtraLife do not change
		// currentLife until FillFullLife.
		return currentLife/maxLife;
	}
}
