/*
 * Moves a menu camera between screens along iTween paths. The camera and a look target sit at the
 * same fraction, percentage, of movePath and lookPath, and the camera faces the lookPath point.
 * setNextLook marks a transition and names the target screen. The next Update picks that screen's
 * fraction and starts one value tween toward it. The tween's SlidePercentage callback writes each
 * eased value back and ends the transition once the target is reached. With ajust on, the camera
 * follows percentage every frame and an on-screen slider edits it.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {

    public Transform[] movePath;
    public Transform[] lookPath;
    public Transform lookTarget;
    /// <summary>
    /// Shared position along both paths as an iTween path fraction, from 0 at the path start to 1
    /// at its end.
    /// </summary>
    public float percentage;
    /// <summary>
    /// When true, moveCam runs every frame even with no transition, and OnGUI draws a slider for
    /// setting percentage by hand.
    /// </summary>
    public bool ajust;
    public screenState nextScreen;
    private bool transitionScreen;
    /// <summary>
    /// Set by setNextLook and cleared as soon as moveCam starts the tween, so each request starts
    /// exactly one tween.
    /// </summary>
    private bool isMoving;
    private screenState currentLookScreen;
    private float targetLook;

    public float lookInitialScreen;
    public float durationChange = 1;

    //Look percentages
    public float lookMoreGames = 0.2f;
    public float lookModeScreen = 0.5f;
    public float lookMapScreen = 0.55f;
    public float lookOptionScreen = 0.55f;
    public float lookShopScreen = 0.55f;
    public float lookCreditsScreen = 0.55f;

    void Start ()
    {		
        iTween.PutOnPath(gameObject,movePath,this.percentage);
        iTween.PutOnPath(this.lookTarget, this.lookPath, this.percentage);
        transform.LookAt(iTween.PointOnPath(this.lookPath, this.percentage));

        // Requests the initial screen, so the first Update tweens from the inspector's percentage
        // to lookInitialScreen; currentLookScreen is set directly below because no tween has
        // finished yet.
        this.setNextLook(screenState.INITIALSCREEN);
        this.currentLookScreen = screenState.INITIALSCREEN;
	}

	void Update ()
	{
        // During a transition, moveCam reapplies percentage every frame while the tween changes
        // it.
        if (isTransition() || ajust)
        {
            moveCam();
        }
	}

    void moveCam()
    {
        iTween.PutOnPath(gameObject, movePath, this.percentage);
        iTween.PutOnPath(this.lookTarget, this.lookPath, this.percentage);

        this.transform.LookAt(iTween.PointOnPath(this.lookPath, this.percentage));
        
        switch (this.nextScreen)
        {
            case screenState.INITIALSCREEN:
                this.targetLook = this.lookInitialScreen;
                break;
            case screenState.MODESCREEN:
                this.targetLook = this.lookModeScreen;
                break;
            case screenState.MOREGAMESSCREEN:
                this.targetLook = this.lookMoreGames;
                break;
            case screenState.SHOPSCREEN:
                this.targetLook = this.lookShopScreen;
                break;
            case screenState.MAPSCREEN:
                this.targetLook = this.lookMapScreen;
                break;
            case screenState.OPTIONSCREEN:
                this.targetLook = this.lookOptionScreen;
                break;
            case screenState.CREDITSSCREEN:
                this.targetLook = this.lookCreditsScreen;
                break;
        }

        // Only the first moveCam after setNextLook starts a tween; later frames just follow
        // percentage. For example, setNextLook(MAPSCREEN) at percentage 0.2 starts one tween from
        // 0.2 to 0.55 over durationChange seconds.
        if (isMoving)
        {
            SlideTo(this.targetLook);
            this.isMoving = false;
            return;
        }
    }

    public bool isTransition()
    {
        return this.transitionScreen;
    }

    public screenState getCurrentScreenLook()
    {
        return this.currentLookScreen;
    }

    public void setNextLook(screenState newScreenState)
    {
        this.transitionScreen = true;
        this.isMoving = true;
        this.nextScreen = newScreenState;
    }

    void OnGUI(){
        if (ajust)
        {
            // The top of the slider maps to 1 and the bottom to 0, because 1 is passed as the top
            // value.
            percentage = GUI.VerticalSlider(new Rect(Screen.width - 20, 20, 15, Screen.height - 40), percentage, 1f, 0f);
        }
    }

    void OnDrawGizmos()
    {
        iTween.DrawPath(movePath, Color.magenta);
        iTween.DrawPath(lookPath, Color.cyan);
        Gizmos.color = Color.black;
        Gizmos.DrawLine(transform.position, this.lookTarget.position);
    }

    private void SlideTo(float position)
	{
		// Stops any tween already running on this object, so a new request replaces an old one
		// instead of both writing percentage.
		iTween.Stop(gameObject);
		iTween.ValueTo(gameObject, iTween.Hash(
			"from", percentage,
			"to", position,
			"time", this.durationChange,
			"easetype", iTween.EaseType.easeInOutCubic,
			"onupdate", "SlidePercentage"));
	}

	/// <summary>
	/// iTween's onupdate callback, called by name with each eased value between the start and the
	/// target fraction.
	/// </summary>
	void SlidePercentage(float p)
	{
        this.percentage = p;
        bool finished = false;
        if (this.transitionScreen)
        {
            switch (this.nextScreen)
            {
                case screenState.INITIALSCREEN:
                    // Approximately, since iTween's last eased value may miss the target by a
                    // rounding step.
                    if(Mathf.Approximately(this.percentage, this.lookInitialScreen)){
                        finished = true;
                    }
                    break;
                case screenState.MODESCREEN:
                    if (Mathf.Approximately(this.percentage, this.lookModeScreen))
                    {
                        finished = true;
                    }
                    break;
                case screenState.MOREGAMESSCREEN:
                    if (Mathf.Approximately(this.percentage, this.lookMoreGames))
                    {
                        finished = true;
                    }
                    break;
                case screenState.SHOPSCREEN:
                    if (Mathf.Approximately(this.percentage, this.lookShopScreen))
                    {
                        finished = true;
                    }
                    break;
                case screenState.MAPSCREEN:
                    if (Mathf.Approximately(this.percentage, this.lookMapScreen))
                    {
                        finished = true;
                    }
                    break;
                case screenState.OPTIONSCREEN:
                    if (Mathf.Approximately(this.percentage, this.lookOptionScreen))
                    {
                        finished = true;
                    }
                    break;
                case screenState.CREDITSSCREEN:
                    if (Mathf.Approximately(this.percentage, this.lookCreditsScreen))
                    {
                        finished = true;
                    }
                    break;
            }
        }

        // currentLookScreen changes only here, so getCurrentScreenLook keeps reporting the
        // previous screen until the tween reaches the new fraction.
        if (finished)
        {
            this.transitionScreen = false;
            this.currentLookScreen = this.nextScreen;
        }
	}
}
