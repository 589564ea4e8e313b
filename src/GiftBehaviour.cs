/*
 * A single gift slot. It takes the item that GiftController stored for its slot index, and on
 * touch release it grants the item, applies rewards that depend on the item type, updates
 * achievement progress, saves, and marks the slot as claimed. Claiming dims the slot and destroys
 * this object's Button component. It relies on GiftController's Start having filled the static
 * items before this Start reads them.
 */
using UnityEngine;

public class GiftBehaviour : MonoBehaviour {
	public enum IDEnum {
		LEFT, CENTER, RIGHT
	}

	/// <summary>
	/// Indexes into GiftController.GetPropsArray(): LEFT is 0, CENTER is 1 and RIGHT is 2.
	/// </summary>
	public IDEnum slotID;
	public Renderer OKSign;
	public GameObject slot;
	private PropsBehaviour item;

	void Start () {
		OKSign.enabled = false;
		// The item can be null when the server sent fewer gifts or a name matched no prop.
		item = GiftController.GetPropsArray()[(int)slotID];
		// A gift already owned shows as claimed straight away; a slot with no item stays as it is.
		if (item != null && item.isMine()) {
			Check();
		}
	}

	void OnTouchExit() {
		// Nothing happens when the slot has no item or the item is already owned.
		if (item != null && !item.isMine()) {
			item.Unlock();
			item.HaveIt_Force();
			switch (item.type) {
			case PropType.PROP_NORMALWEAPON:
				// Achievement 5
				if (!AchievementManager.isAchievementUnlocked (5)) {
					int unlockedWeapons = 0;
					foreach (PropsBehaviour prop in PropsController.GetPropsOfType(PropType.PROP_NORMALWEAPON)) {
						if (prop.isMine()) unlockedWeapons++;
					}
					// Progress is the owned fraction of normal weapons, so 3 of 6 gives 0.5;
					// owning all of them unlocks the achievement outright.
					if (unlockedWeapons == PropsController.GetPropsOfType(PropType.PROP_NORMALWEAPON).Length) {
						AchievementManager.UnlockSingleAchievement (5);
					}
					AchievementManager.UpdateAchievementProgress (5, unlockedWeapons / (float)PropsController.GetPropsOfType(PropType.PROP_NORMALWEAPON).Length);
				}
				break;
			case PropType.PROP_SPECIALWEAPON:
				item.FoundIt();
				// Special weapons also add half their sell amount, rounded down, so an amountSell
				// of 5 gives 2.
				item.GetMore(Mathf.FloorToInt(item.amountSell/2));
				// Achievements 2,3,4
				if (!AchievementManager.isAchievementUnlocked (2) || !AchievementManager.isAchievementUnlocked (3) || !AchievementManager.isAchievementUnlocked (4)) {
					// Counts discovered special weapons plus discovered special-bomb consumables.
					// Because of the else-if chain, at most one achievement is queued per claim,
					// and only on an exact count.
					int bombCount = 0;
					foreach (PropsBehaviour prop in PropsController.GetPropsOfType(PropType.PROP_SPECIALWEAPON)) {
						if (prop.isDiscovery()) bombCount++;
					}
					foreach (PropsBehaviour prop in PropsController.GetPropsOfType(PropType.PROP_CONSUMWEAPON)) {
						if (prop.specialBomb && prop.isDiscovery()) bombCount++;
					}
					if (bombCount == 1) {
						AchievementManager.AddToList (2);
					} else if (bombCount == 4) {
						AchievementManager.AddToList (3);
					} else if (bombCount == PropsController.GetPropsOfType(PropType.PROP_SPECIALWEAPON).Length + 3) {
						AchievementManager.AddToList (4);
					}
					// Ratios can exceed 1: a count of 5 gives 5 for achievement 2 and 1.25 for
					// achievement 3.
					AchievementManager.UpdateAchievementProgress (2, bombCount / 1f);
					AchievementManager.UpdateAchievementProgress (3, bombCount / 4f);
					AchievementManager.UpdateAchievementProgress (4, bombCount / (float)(PropsController.GetPropsOfType(PropType.PROP_SPECIALWEAPON).Length + 3));
				}
				break;
			case PropType.PROP_CONSUMWEAPON:
				if (item.specialBomb) {
					item.FoundIt();
				}
				// Consumables add five times their sell amount, and special bombs are also marked
				// as found.
				item.GetMore(Mathf.FloorToInt(item.amountSell*5));
				break;
			case PropType.PROP_HAT:
				// Achievement 9, 10
				if (!AchievementManager.isAchievementUnlocked (9) || !AchievementManager.isAchievementUnlocked (10)) {
					int hatCount = 0;
					foreach (PropsBehaviour prop in PropsController.GetPropsOfType(PropType.PROP_HAT)) {
						if (prop.isMine()) hatCount++;
					}
					// Exactly 2 owned hats unlocks 9, and owning every hat unlocks 10. If there
					// are only two hats, only 9 unlocks here.
					if (hatCount == 2) {
						AchievementManager.UnlockSingleAchievement (9);
					} else if (hatCount == PropsController.GetPropsOfType(PropType.PROP_HAT).Length) {
						AchievementManager.UnlockSingleAchievement (10);
					}
					AchievementManager.UpdateAchievementProgress (9, hatCount / 2f);
					AchievementManager.UpdateAchievementProgress (10, hatCount / (float)PropsController.GetPropsOfType(PropType.PROP_HAT).Length);
				}
				break;
			case PropType.PROP_RIDER:
				// Riders get only the shared unlock, save and claim steps.
				break;
			}
			
			// Saving and claiming run for every type, after the type-specific rewards.
			item.SaveToDisk();
			Check();			
			LogEvents.logGiftGet();
		}
	}
	
	/// <summary>
	/// Shows the OK sign, darkens each direct child of the slot, and destroys this object's Button
	/// component.
	/// </summary>
	private void Check() {
		OKSign.enabled = true;
		for (int i=0; i<slot.transform.GetChildCount (); i++) {
			Color newColor = slot.transform.GetChild(i).renderer.material.color;
			// Mixes one part colour with two parts black, so a red value of 0.9 becomes 0.3; the
			// three-argument Color sets alpha to 1.
			newColor = new Color(
					(newColor.r + 2f*Color.black.r)/3f,
					(newColor.g + 2f*Color.black.g)/3f,
					(newColor.b + 2f*Color.black.b)/3f
				);
			slot.transform.GetChild(i).renderer.material.color = newColor;
		}

		Destroy (gameObject.GetComponent<Button>());
	}
}
