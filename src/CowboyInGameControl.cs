using UnityEngine;

/// <summary>
/// The level's controller: what the level's scripts reach through instance (the cowboy, the
/// terrain, the HUD, the difficulty), pausing and resuming, and the end of the level. The level
/// ends on CallEndLevel (TrainBehaviour) or on the cowboy's death, and leaves for the Shop, where
/// Play goes back to a level (TipLoading) and Back to the map, showing an interstitial first if
/// one is loaded.
/// </summary>
public class CowboyInGameControl : MonoBehaviour {

	public enum DifficultyModifier {
		Normal,
		Hard,
		Insane
	}

	public static CowboyInGameControl instance;

	public CowboyBehaviour cowboy;
	public Collider terrain;
	public HudControl hud;
	public PausePopUpControl pausePopUp;
	public CountDownBehaviour countDown;

	/// <summary>
	/// On Normal, the enemies' speeds are multiplied by this curve at the player's XP.
	/// </summary>
	public AnimationCurve enemiesSpeedMultiply = new AnimationCurve(new Keyframe(0, 1));

	/// <summary>
	/// What the damage the destructibles take is divided by, for Normal, Hard and Insane.
	/// </summary>
	public float[] difficultLifeMultiply = new float[] { 1, 1, 1 };

	public int bonusKills { get; private set; }

	private bool paused = false;
	private bool levelEnded = false;

	void Awake () {
		instance = this;
	}

	void Start () {
		bonusKills = 0;
		if (pausePopUp) {
			pausePopUp.gameObject.SetActive(false);
		}
		CowboyGameController.ChangeState(GameStates.INGAME);
	}

	public float getDifficultLifeMultiply () {
		return difficultLifeMultiply[(int)PlayerStatsController.GetDifficulty()];
	}

	/// <summary>
	/// Stops time and shows the pause pop-up (the HUD's pause button).
	/// </summary>
	public void PauseGame () {
		if (paused || levelEnded) return;
		paused = true;
		Time.timeScale = 0;
		CowboyGameController.ChangeState(GameStates.PAUSED);
		pausePopUp.ShowPause();
	}

	/// <summary>
	/// Leaving the pause: the countdown runs, then calls ResumeGame.
	/// </summary>
	public void ResumeWithCountDown () {
		countDown.ShowCountDown(this);
	}

	public void ResumeGame () {
		paused = false;
		Time.timeScale = 1;
		CowboyGameController.ChangeState(GameStates.INGAME);
	}

	public void ReportBonusKill () {
		bonusKills++;
	}

	/// <summary>
	/// Ends the level once, however often it is called: what the level earned is saved and the
	/// level left.
	/// </summary>
	public void CallEndLevel () {
		if (levelEnded) return;
		levelEnded = true;
		cowboy.canControl = false;
		if (cowboy.currentLivingState == LivingStates.DEAD) {
			CowboyGameController.ChangeState(GameStates.LOSER);
		} else {
			CowboyGameController.ChangeState(GameStates.ENDLEVEL);
		}
		PlayerStatsController.Save();
		FadeManager.FadeToLevelWithAds("Shop");
	}
}
