/*
 * Tracks an object's life from totalLife down to zero and notifies sibling components through
 * SendMessage, with OnDamage on each hit and OnDestroyed when life runs out. Fire damage is a
 * budget that Update drains at continuumDamageRate per second through ApplyDamage. When the budget
 * is used up, the attached fire effect is removed and GoIdle is sent. The damage sound is
 * throttled: ApplyDamage only requests it, and Update plays it at most once per
 * timeToPlayeSoundDamage interval.
 */
using UnityEngine;

/************************************************
 * Encapsulate a destructible object, as doors, ground floors and walls.
 * Defines a destructible object that will call OnDamage and OnDestroyed
 * from SendMessage for each instance of the object.
 */
public class DestructibleBehaviour : MonoBehaviour
{

    public float totalLife = 1.0f;
    public float continuumDamageRate = 2.0f;
    public GameObject damageEFXPrefab;
	public GameObject onFireEFXPrefab;
	public Vector3 onFireEFXScale;

    protected float currentLife = 1.0f;
    /// <summary>
    /// Holds life from before the latest hit, so getLastAppliedDamage returns that hit's size. It
    /// is zeroed when an already destroyed object is hit.
    /// </summary>
    protected float previousLife = 1.0f;
    private bool isDestroyed = false;

    /// <summary>
    /// Fire damage still to be dealt. While this is above zero, new fire calls are ignored.
    /// </summary>
    protected float fireDamageRemain = 0.0f;
    private GameObject onFireEFX = null;

    public AudioClip soundDamage;
    public float timeToPlayeSoundDamage = 1.0f;
    private float currentTimeToPlaySound = 0.0f;
    private bool playSound = true;
    private bool callPlaySound = false;

    protected virtual void Start()
    {
        previousLife = currentLife = totalLife;
        isDestroyed = false;
        fireDamageRemain = 0.0f;
		// A zero scale is treated as unset and replaced by one.
		if (onFireEFXScale == Vector3.zero)
			onFireEFXScale = Vector3.one;

        if (onFireEFX != null)
            RemoveFire();
    }

    protected virtual void Update()
    {
        if (fireDamageRemain > 0)
        {
            float dmg = Time.deltaTime * continuumDamageRate;
            // The damage is clamped so the last frame deals only the remainder. For example, a
            // rate of 2, a deltaTime of 0.5 and 0.3 remaining gives 0.3 rather than 1.
            dmg = Mathf.Min(dmg, fireDamageRemain);
            fireDamageRemain -= dmg;
            ApplyDamage(dmg);
        }
        else
        {
            if (onFireEFX != null)
            {
                RemoveFire();
                if (!isDestroyed)
                    SendMessage("GoIdle", SendMessageOptions.DontRequireReceiver);
            }

            // Sends OnDestroyed once if life is at or below zero but the object is not yet marked
            // destroyed.
            if (!isDestroyed && currentLife <= 0.0f)
            {
                Debug.LogWarning("BUG INVENCIBLE: Forcing Destroy in " + this.gameObject.name, this.gameObject);
                SendMessage("OnDestroyed", SendMessageOptions.RequireReceiver);
                isDestroyed = true;
            }
        }


        if (callPlaySound && playSound)
        {
            AudioManager.PlaySFX(soundDamage, false);
            playSound = false;
            callPlaySound = false;
        }

        // With an interval of 1, a sound requested just after a play waits until more than 1 s has
        // accumulated. While soundDamage is null the timer keeps growing and never re-enables
        // playback.
        if (currentTimeToPlaySound > timeToPlayeSoundDamage && soundDamage != null)
        {
            playSound = true;
            currentTimeToPlaySound = 0.0f;
        }
        else
            currentTimeToPlaySound += Time.deltaTime;
    }

    private void RemoveFire()
    {
        Transform tsf = transform;
        onFireEFX.transform.parent = tsf;
        if (tsf)
            onFireEFX.transform.parent = null;

        // OnRemove is sent only to an active effect. The reference is dropped either way.
        if(onFireEFX.active)
            onFireEFX.SendMessage("OnRemove", SendMessageOptions.RequireReceiver);

        onFireEFX = null;
    }

    public void ApplyDamageEFX(Vector3 pos)
    {
        if (damageEFXPrefab)
        {
            ReusableObjectManager.GetObject(damageEFXPrefab, pos, Vector3.up);
        }
    }

    public void ApplyDamageByFire(float amount)
    {
        //Do nothing if already in fire process
        if (fireDamageRemain > 0)
            return;

        fireDamageRemain = amount;
        if (onFireEFXPrefab)
        {
            onFireEFX = ReusableObjectManager.GetObject(onFireEFXPrefab, transform.position, Vector3.up) as GameObject;
            // The effect is parented so it follows this object, and it is scaled by
            // onFireEFXScale.
            onFireEFX.transform.parent = transform;
			onFireEFX.transform.localScale = onFireEFXScale;
        }
    }

    // Returns true if the object was destroyed
    public bool ApplyDamage(float amount)
    {
        if (amount <= 0)
            return false;

        if (isDestroyed)
        {
            previousLife = 0;
            return false;
        }

        // A difficulty multiplier of 2 turns a 1.0 hit into 0.5 life lost.
        amount /= CowboyInGameControl.instance.getDifficultLifeMultiply();

        previousLife = currentLife;
        currentLife -= amount;

        callPlaySound = true;

        // Life is clamped at zero, and the object is marked destroyed even when inactive.
        if (currentLife <= 0)
        {
            currentLife = 0;
            isDestroyed = true;
        }

        if (gameObject.active)
        {
            SendMessage("OnDamage", SendMessageOptions.RequireReceiver);
        }

        // Returns true only for the hit that destroyed an active object. An inactive one gets no
        // OnDestroyed here.
        if (isDestroyed && gameObject.active)
        {
            SendMessage("OnDestroyed", SendMessageOptions.RequireReceiver);
            return true;
        }

        return false;
    }

    public float getRelativeDamage()
    {
        // A totalLife of 4 and a currentLife of 1 give 0.75.
        return 1 - (currentLife / totalLife);
    }

    public float getAbsoluteDamage()
    {
        return totalLife - currentLife;
    }

    public float getRelativeLife()
    {
        return currentLife / totalLife;
    }

    public float getAbsoluteLife()
    {
        return currentLife;
    }

    public float getLastAppliedDamage()
    {
        return previousLife - currentLife;
    }
}
