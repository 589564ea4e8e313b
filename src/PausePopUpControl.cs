using UnityEngine;

/// <summary>
/// The pause pop-up, hidden when the level starts: shown by CowboyInGameControl.PauseGame with
/// time stopped, it lists the cowboy's bombs in its slots (PauseItemSlot); one slot at a time is
/// selected. Its resume button (a HudMessageButton) sends "OnResume": the pop-up closes and the
/// countdown resumes the game.
/// </summary>
public class PausePopUpControl : MonoBehaviour {

	public PauseItemSlot[] slots;
	public ButtonAnimation boardBuy;

	private int currentSlot = -1;

	public int GetCurrentSlot () {
		return currentSlot;
	}

	public void SelectSlot (int index) {
		currentSlot = index;
	}

	public void ShowPause () {
		gameObject.SetActive(true);
		currentSlot = -1;
		boardBuy.HideButton();

		CowboyBehaviour cowboy = CowboyInGameControl.instance.cowboy;
		WeaponBase[] bombs = cowboy.GetSecondaryWeapons();
		for (int i = 0; i < slots.Length && i < bombs.Length; i++) {
			slots[i].SetItem(bombs[i].GetComponent<PropsBehaviour>());
		}
	}

	void OnResume () {
		gameObject.SetActive(false);
		CowboyInGameControl.instance.ResumeWithCountDown();
	}
}
