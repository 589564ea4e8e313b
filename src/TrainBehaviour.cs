/*
 * Runs the train level. The train moves forward every physics step, and the level ends when time
 * runs out or timeCallEndLevel seconds after every car is destroyed. After delayShowTrain seconds
 * the lookTrain marker leaves its parent and glides toward the cowboy. Until it arrives the camera
 * follows it and player input is off; two seconds past the delay, once it has arrived, the camera
 * returns to the cowboy and input is enabled again. piuiSound plays every timeToPlayPiui seconds,
 * and a minutes:seconds countdown from timeLevelBonus ticks once per second.
 */
using UnityEngine;

public class TrainBehaviour : MonoBehaviour {

    public DestructibleObjectsBehaviour[] cars;
    public float speedTrain = 10.0f;
    private float currentTime;

    public AudioSource piuiSound;
    public float timeToPlayPiui = 5;

    public CowboyInGameControl inGameControl;
    public float timeLevelBonus = 150f;

    public float delayShowTrain = 3f;
    public CowboyBehaviour cowboy;

    public FollowCameraControl cameraCowboy;

    public float durationTransition = 10;
    private float currentTimeMove;

    public TextMesh timerBonus;

    private int totalMinutes = 0;
    private int totalSeconds = 0;

    public Transform lookTrain;
    
    private float currentTimeToDecrease;

    private float currentTimeTOPlayPiui;

    public float timeCallEndLevel = 5;
    private float currentTimeToCallEndLevel;

	void Start () {
        // For example, 150 seconds gives 2 minutes and 30 seconds.
        this.totalMinutes = (int)this.timeLevelBonus / 60;
        this.totalSeconds = (int)this.timeLevelBonus - (this.totalMinutes * 60);
	}
	
	void Update () {
        currentTime += Time.deltaTime;

        if(this.currentTime > delayShowTrain){
            lookTrain.transform.parent = null;
        }

        this.currentTimeTOPlayPiui += Time.deltaTime;
        if(currentTimeTOPlayPiui > this.timeToPlayPiui){
            piuiSound.Play();
            this.currentTimeTOPlayPiui = 0f;
        }

        if (lookTrain.transform.position != cowboy.transform.position && currentTime > delayShowTrain)
        {
            currentTimeMove += Time.deltaTime;
            // The Lerp fraction grows over time while also starting from the marker's current
            // position, so the marker eases in and lands exactly on the cowboy once
            // currentTimeMove reaches durationTransition.
            lookTrain.transform.position = Vector3.Lerp(lookTrain.transform.position, cowboy.transform.position, currentTimeMove / durationTransition);
        }
        else if (currentTime > (delayShowTrain + 2))
        {
            cameraCowboy.target = cowboy.transform;
            if (cowboy.GetComponent<PlatformInputControl>().enabled != true)
            {
                cowboy.GetComponent<PlatformInputControl>().enabled = true;
            }
        }
        else
        {
            cameraCowboy.target = lookTrain;
            if (cowboy.GetComponent<PlatformInputControl>().enabled == true)
            {
                cowboy.GetComponent<PlatformInputControl>().enabled = false;
            }
        }

        // Once time is up, this branch runs on every Update, calling CallEndLevel each frame and
        // setting the train speed to 0.
        if (currentTime > timeLevelBonus){
            this.timerBonus.text = "Time's UP";
            this.inGameControl.CallEndLevel();
            this.speedTrain = 0;
            return;
        }else if(currentTime > delayShowTrain){
            this.currentTimeToDecrease += Time.deltaTime;

            if(this.currentTimeToDecrease > 1){
                
                this.currentTimeToDecrease = 0f;
                this.totalSeconds--;
                // Minutes roll over when seconds drop below 1; for example, 02:01 ticks to 01:59.
                if(this.totalSeconds < 1 && this.totalMinutes > 0){
                    this.totalSeconds = 59;
                    this.totalMinutes--;
                }

                this.timerBonus.text = this.totalMinutes.ToString("D2") + ":" + this.totalSeconds.ToString("D2");
            }
        }
	}

    void FixedUpdate()
    {
        // Moves speedTrain units along local forward on each physics step, without scaling by
        // time.
        this.transform.Translate(Vector3.forward * speedTrain);

        bool isDestroyed = true;
        for (int i = 0; i < cars.Length; i++)
        {
            if (cars[i].destroyed)
            {
                // Destroyed cars are unparented so they no longer move with the train.
                cars[i].transform.parent = null;
            }
            else
            {
                isDestroyed = false;
            }
        }

        if (isDestroyed)
        {
            // Inside FixedUpdate, Time.deltaTime is the fixed step, so this counts real seconds.
            // With an empty cars array the count starts at once, and after the limit CallEndLevel
            // is called on every step.
            this.currentTimeToCallEndLevel += Time.deltaTime;
            if (this.currentTimeToCallEndLevel > this.timeCallEndLevel)
            {
                this.inGameControl.CallEndLevel();
            }
        }
    }
}
