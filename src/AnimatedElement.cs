/*
 * Animates a GameObject into place when the scene starts and, on request, out again, using iTween.
 * The inspector values for four channels (move, rotate, scale, fade) are normalized once in Awake.
 * Relative offsets become absolute targets, based on the transform at that moment. Times are
 * scaled by TransitionManager.TransitionTime and turned into a delay plus a duration. Start then
 * can mirror the enter settings onto the leave settings, and it plays EnterAnimation.
 * LeaveAnimation runs each enabled leave channel as its own tween and fades any attached audio out
 * over the longest of them.
 */
using UnityEngine;


public class AnimatedElement : MonoBehaviour {
	
	/// <summary>
	/// When true, Start overwrites the leave settings with the matching enter settings, so leaving
	/// moves, rotates, scales and fades back to the values the enter animation starts from.
	/// </summary>
	public bool leaveRevertEnter = false;
	public string __ENTER__________________________ = ""; 
	public string ____Move_________________________e = "";
	public bool enterAnimateMoveEnabled = false;
	public bool enterAnimateMoveRelative = false;
	/// <summary>
	/// Start and end times are given in units of TransitionManager.TransitionTime. After Awake the
	/// start field holds the delay in seconds, and the end field holds the duration in seconds
	/// rather than an end time.
	/// </summary>
	public float enterMoveStartTime = 0.0f;
	public float enterMoveEndTime = 0.0f;
	/// <summary>
	/// With the relative flag set, this is an offset that Awake adds to the object's position;
	/// otherwise it is an absolute position.
	/// </summary>
	public Vector3 enterMoveFromPosition;
	public iTween.EaseType enterMoveEase;
	
	public string ____Rotate_______________________e = "";
	public bool enterAnimateRotateEnabled = false;
	public bool enterAnimateRotateRelative = false;
	public float enterRotateStartTime = 0.0f;
	public float enterRotateEndTime = 0.0f;	
	public Vector3 enterRotateFromRotation;
	public iTween.EaseType enterRotateEase;
	
	public string ____Scale________________________e = "";
	public bool enterAnimateScaleEnabled = false;
	public bool enterAnimateScaleRelative = false;
	public float enterScaleStartTime = 0.0f;
	public float enterScaleEndTime = 0.0f;	
	public Vector3 enterScaleFromScale;
	public iTween.EaseType enterScaleEase;
	
	public string ____Fade_________________________e = "";
	public bool enterAnimateFadeEnabled = false;
	public float enterFadeStartTime = 0.0f;
	public float enterFadeEndTime = 0.0f;	
	public float enterFadeFromAlpha;
	public iTween.EaseType enterFadeEase;

	public string __LEAVE__________________________ = "";
	public string ____Move_________________________l = "";
	public bool leaveAnimateMoveEnabled = false;
	public bool leaveAnimateMoveRelative = false;
	public float leaveMoveStartTime = 0.0f;
	public float leaveMoveEndTime = 0.0f;	
	public Vector3 leaveMoveToPosition;
	public iTween.EaseType leaveMoveEase;
	
	public string ____Rotate_______________________l = "";
	public bool leaveAnimateRotateEnabled = false;
	public bool leaveAnimateRotateRelative = false;
	public float leaveRotateStartTime = 0.0f;
	public float leaveRotateEndTime = 0.0f;
	public Vector3 leaveRotateToRotation;
	public iTween.EaseType leaveRotateEase;
	
	public string ____Scale________________________l = "";
	public bool leaveAnimateScaleEnabled = false;
	public bool leaveAnimateScaleRelative = false;
	public float leaveScaleStartTime = 0.0f;
	public float leaveScaleEndTime = 0.0f;	
	public Vector3 leaveScaleToScale;
	public iTween.EaseType leaveScaleEase;
	
	public string ____Fade_________________________l = "";
	public bool leaveAnimateFadeEnabled = false;
	public float leaveFadeStartTime = 0.0f;
	public float leaveFadeEndTime = 0.0f;
	public float leaveFadeToAlpha;
	public iTween.EaseType leaveFadeEase;

	/// <summary>
	/// Read by ResetToOrigin. Awake does not scale it, so it stays in plain seconds.
	/// </summary>
	public float resetTime = 1.0f;
	public iTween.EaseType resetEase = iTween.EaseType.linear;

	/// <summary>
	/// Captured in Awake before any tween runs, so these hold the placed pose that ResetToOrigin
	/// returns to.
	/// </summary>
	private Vector3 originalPosition;
	private Quaternion originalRotation;
	private Vector3 originalScale;

	// Use this for initialization
	private void Awake () {
		// Save the initial position of object
		originalPosition = transform.position;
		originalRotation = transform.rotation;
		originalScale = transform.localScale;

		// Offsets are added to the transform as it is in Awake. Rotation offsets are added
		// component-wise to Euler angles, e.g. a current rotation of (0, 90, 0) plus (0, 45, 0)
		// gives (0, 135, 0).
		if (enterAnimateMoveRelative)
			enterMoveFromPosition = transform.position + enterMoveFromPosition;
		if (enterAnimateRotateRelative)
			enterRotateFromRotation = transform.rotation.eulerAngles + enterRotateFromRotation;
		if (enterAnimateScaleRelative)
			enterScaleFromScale = transform.localScale + enterScaleFromScale;
		if (leaveAnimateMoveRelative)
			leaveMoveToPosition = transform.position + leaveMoveToPosition;
		if (leaveAnimateRotateRelative)
			leaveRotateToRotation = transform.rotation.eulerAngles + leaveRotateToRotation;
		if (leaveAnimateScaleRelative)
			leaveScaleToScale = transform.localScale + leaveScaleToScale;

		// Multiply absolute durations by transition time factor
		float factor = TransitionManager.TransitionTime;
		// Start times must be scaled before the end times below, because those subtract the
		// already scaled start.
		enterMoveStartTime *= factor;
		enterRotateStartTime *= factor;
		enterScaleStartTime *= factor;
		enterFadeStartTime *= factor;
		leaveMoveStartTime *= factor;
		leaveRotateStartTime *= factor;
		leaveScaleStartTime *= factor;
		leaveFadeStartTime *= factor;
		// Turns an end time into a duration. With factor 2, start 0.25 and end 0.75, the delay is
		// 0.5 s and the duration is 0.75*2 - 0.5 = 1.0 s, so the tween ends at 1.5 s. An end
		// before the start gives a negative duration.
		enterMoveEndTime = enterMoveEndTime *factor - enterMoveStartTime;
		enterRotateEndTime = enterRotateEndTime *factor - enterRotateStartTime;
		enterScaleEndTime = enterScaleEndTime *factor - enterScaleStartTime;
		enterFadeEndTime = enterFadeEndTime *factor - enterFadeStartTime;
		leaveMoveEndTime = leaveMoveEndTime *factor - leaveMoveStartTime;
		leaveRotateEndTime = leaveRotateEndTime *factor - leaveRotateStartTime;
		leaveScaleEndTime = leaveScaleEndTime *factor - leaveScaleStartTime;
		leaveFadeEndTime = leaveFadeEndTime *factor - leaveFadeStartTime;
	}

	// Use this for initialization
	private void Start () {
		// Runs after Awake, so the copied values are already absolute and already split into delay
		// and duration; the relative flags need no copying.
		if (leaveRevertEnter) {
			leaveAnimateMoveEnabled = enterAnimateMoveEnabled;
			leaveMoveStartTime = enterMoveStartTime;
			leaveMoveEndTime = enterMoveEndTime;
			leaveMoveToPosition = enterMoveFromPosition;
			leaveMoveEase = enterMoveEase;
			leaveAnimateRotateEnabled = enterAnimateRotateEnabled;
			leaveRotateStartTime = enterRotateStartTime;
			leaveRotateEndTime = enterRotateEndTime;
			leaveRotateToRotation = enterRotateFromRotation;
			leaveRotateEase = enterRotateEase;
			leaveAnimateScaleEnabled = enterAnimateScaleEnabled;
			leaveScaleStartTime = enterScaleStartTime;
			leaveScaleEndTime = enterScaleEndTime;
			leaveScaleToScale = enterScaleFromScale;
			leaveScaleEase = enterScaleEase;
			leaveAnimateFadeEnabled = enterAnimateFadeEnabled;
			leaveFadeStartTime = enterFadeStartTime;
			leaveFadeEndTime = enterFadeEndTime;
			leaveFadeToAlpha = enterFadeFromAlpha;
			leaveFadeEase = enterFadeEase;
		}

		// Called from Start, so it sees the settings after both Awake and the mirror step above.
		EnterAnimation();
	}
	
	// Update is called once per frame
	private void Update () {

	}

	/// <summary>
	/// Uses iTween's From variants: each enabled channel sets the object to its from-value and
	/// tweens back to the state the object had at the call, after its own delay. Disabled channels
	/// leave their property untouched.
	/// </summary>
	public void EnterAnimation() {
		if (enterAnimateMoveEnabled) 
			iTween.MoveFrom(this.gameObject,
				iTween.Hash("position",enterMoveFromPosition,
				"time",enterMoveEndTime,
				"delay",enterMoveStartTime,				            
				"easetype",enterMoveEase
				)
				);

		if (enterAnimateRotateEnabled) 					
				iTween.RotateFrom( this.gameObject,			                  
				iTween.Hash("rotation",enterRotateFromRotation,
				"time",enterRotateEndTime,
				"delay",enterRotateStartTime,				            
				"easetype",enterRotateEase
				)
				);
		
		if (enterAnimateScaleEnabled)
			iTween.ScaleFrom(this.gameObject,
				iTween.Hash("scale",enterScaleFromScale,
				            "time",enterScaleEndTime,
				            "delay",enterScaleStartTime,
				            "easetype", enterScaleEase
				    )
					);
		
		if (enterAnimateFadeEnabled) 
				iTween.FadeFrom(this.gameObject,
				iTween.Hash("alpha",enterFadeFromAlpha,
				"time",enterFadeEndTime,
				"delay",enterFadeStartTime,
				"easetype",enterFadeEase
				)
				);
	}
	/// <summary>
	/// Each enabled channel tweens from the current state to its to-value with its own delay and
	/// duration. The channels run side by side, not one after another.
	/// </summary>
	public void LeaveAnimation() {
		if (leaveAnimateMoveEnabled) 
			iTween.MoveTo(this.gameObject,
				iTween.Hash("position",leaveMoveToPosition,
				"time",leaveMoveEndTime,
				"delay",leaveMoveStartTime,
				"easetype",leaveMoveEase
				)
				);
		
		if (leaveAnimateRotateEnabled) 					
				iTween.RotateTo(this.gameObject,				                  
				iTween.Hash("rotation",leaveRotateToRotation,
				"time",leaveRotateEndTime,
				"delay",leaveRotateStartTime,				            
				"easetype",leaveRotateEase
				)
				);
		
		if (leaveAnimateScaleEnabled) 
			iTween.ScaleTo(this.gameObject,
				iTween.Hash("scale",leaveScaleToScale,
				"time",leaveScaleEndTime,
				"delay",leaveScaleStartTime,				            
				"easetype",leaveScaleEase
				)
				);
		
		if (leaveAnimateFadeEnabled) 
				iTween.FadeTo(this.gameObject,
				iTween.Hash("alpha",leaveFadeToAlpha,
				"time",leaveFadeEndTime,
				"delay",leaveFadeStartTime,
				"easetype",leaveFadeEase
				)
				);

		// The volume fade lasts until the latest delay-plus-duration among the four leave
		// channels, e.g. a move of 0.5 + 1.0 and a fade of 0 + 2.0 give 2.0 s. All four sums enter
		// the max whether or not their channel is enabled.
		if (audio != null)
			iTween.AudioTo(this.gameObject, iTween.Hash("volume", 0.0f, "time", Mathf.Max(leaveMoveEndTime+leaveMoveStartTime,
			                                                                              leaveRotateEndTime+leaveRotateStartTime,
			                                                                              leaveScaleEndTime+leaveScaleStartTime,
			                                                                              leaveFadeEndTime+leaveFadeStartTime)));
	}
	
	/// <summary>
	/// Tweens position, rotation and scale back to the pose saved in Awake, over resetTime and with
	/// no delay; alpha is not restored.
	/// </summary>
	private void ResetToOrigin() {
		iTween.MoveTo(this.gameObject,iTween.Hash("position",
		                                          originalPosition,
			"time",resetTime,
			"easetype",resetEase));	
		iTween.RotateTo(this.gameObject,iTween.Hash("rotation",
		                                            originalRotation.eulerAngles,
			"time",resetTime,
			"easetype",resetEase));
		iTween.ScaleTo(this.gameObject,iTween.Hash("scale",
		                                           originalScale,
			"time",resetTime,
			"easetype",resetEase));
	}

}
