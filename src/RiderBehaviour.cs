/*
 * A mount under the cowboy that plays idle or walk animation and a walking sound to match the
 * cowboy's living state. After OnGetLost it detaches, plays a runaway animation and moves forward
 * until its renderer is no longer visible, then destroys itself. The CharacterController stays
 * disabled while the rider is mounted and is enabled only for the runaway.
 */
using UnityEngine;

[RequireComponent(typeof(CharacterController))]
public class RiderBehaviour : MonoBehaviour
{
	private CowboyBehaviour cowboy;

	public AudioClip soundWalk;
	public AudioClip soundLose;

	private AudioSource soundWalkRider;
	
	public int ironHearts;
	public float speedMultiplier 	= 1;

	public float pushStrenght;

	public AnimationClip idleAnimation;
	public AnimationClip walkAnimation;
	public AnimationClip runAwayAnimation;
	
	public AnimationClip cowboyIdleAnimation;
	public AnimationClip cowboyWalkAnimation;
	public AnimationClip cowboyLoosingAnimation;
	
	public float idleAnimationSpeed = 1;
	public float walkAnimationSpeed = 1;
	public float runAwaySpeed = 1;

	public Vector3 colliderOffset;

	bool isRunningAway;

	private Renderer render;
	private CharacterController moveControl;

	/// <summary>
	/// Shared by every rider; SummarizeMaxValues only raises them.
	/// </summary>
	public static float speedMAX;
	public static float pushMAX;

	// Use this for initialization
	void Start ()
	{
		soundWalkRider = GetComponent<AudioSource>();
		soundWalkRider.clip = soundWalk;

		isRunningAway	= false;

		cowboy 			= FindObjectOfType(typeof(CowboyBehaviour)) as CowboyBehaviour;
		
		if(!cowboy)
		{
			Debug.LogWarning("Missing CowboyBehaviour in Scene");
		}
		
		if(!gameObject.animation)
		{
			Debug.LogWarning("The character you would like to control doesn't have animations. Moving her might look weird.");     
		}
		
		moveControl = GetComponent<CharacterController>();
		if (!moveControl) 
		{
			Debug.LogWarning( "Missing CharacterController in Rider",gameObject );
		}
		else
		{
			// Disabled while mounted and turned back on in OnGetLost.
			moveControl.enabled = false;
		}
		render = transform.GetComponentInChildren<Renderer>();
		if (!render) 
		{
			Debug.LogWarning( "Missing MeshRenderer in this Ride",gameObject );
		}
		
		animation.wrapMode 						= WrapMode.Loop;   
		// Idle sits on layer -1, below walk on the default layer, so blending walk down to weight
		// 0 shows idle.
		animation[idleAnimation.name].layer 	= -1;
		animation[idleAnimation.name].speed 	= idleAnimationSpeed;
		animation[walkAnimation.name].speed	    = walkAnimationSpeed;
		
		animation.Play (idleAnimation.name);
		// StopSameLayer stops other clips on walk's layer only, so idle on layer -1 keeps playing.
		animation.Play (walkAnimation.name, PlayMode.StopSameLayer);
	}
	
	// Update is called once per frame
	void Update () 
	{
	    Animation anim = gameObject.animation;
		
		if(anim && !isRunningAway)
		{
			// Any other living state leaves the animation and sound as they are.
			switch(cowboy.currentLivingState)
			{
				case LivingStates.IDLE:
					anim.Blend(walkAnimation.name,0);
					soundWalkRider.Stop();
					break;
				case LivingStates.RUNNING:
					anim.CrossFade(walkAnimation.name);
					if(!soundWalkRider.isPlaying)
						soundWalkRider.Play();
					break;
			}
		}
		
		if(isRunningAway)
		{
			if(moveControl)
			{
				// SimpleMove takes speed per second and applies gravity itself, while the fallback
				// Translate scales by deltaTime explicitly.
				moveControl.SimpleMove((transform.TransformDirection (Vector3.forward)) * runAwaySpeed);
			}	
			else
			{
				transform.Translate(Vector3.forward  * Time.deltaTime * runAwaySpeed, Space.Self);
			}
			// isVisible turns false once no camera renders the mesh.
			if (!render.isVisible) 
			{
				Destroy(gameObject);
			}
		}
	}
	
	public void SummarizeMaxValues(){
		speedMAX = Mathf.Max(speedMultiplier,speedMAX);
		pushMAX = Mathf.Max(pushStrenght,pushMAX);
	}
	
	public virtual void OnGetLost()
	{
		// Detached so the rider moves on its own instead of following the cowboy.
		transform.parent = null;
		// The runaway clip plays once, then the looping walk is queued to follow it.
		animation[runAwayAnimation.name].wrapMode = WrapMode.Once;
		animation.Play (runAwayAnimation.name,PlayMode.StopAll);   
		
		animation[walkAnimation.name].wrapMode = WrapMode.Loop;
		animation.CrossFadeQueued (walkAnimation.name);   
		
		if(moveControl)
		{
			moveControl.enabled	= true;
		}
		
		isRunningAway = true;
		
		if(soundLose != null)
			AudioManager.PlaySFX(soundLose,false);
	}
}
