/*
 * Holds one item's configured data and its runtime state: quantity, upgrade level, locked, owned
 * and discovered. InitProperties resets that state from the configured fields. Unserialize
 * restores it from the string that Serialize builds, and falls back to InitProperties on an empty
 * string. Owning an item requires it to be unlocked and the player rank to reach minimumXPLevel.
 * Spending it requires it to be unlocked and owned. SaveToDisk hands the item to PropsController
 * and then flushes PlayerPrefsSecure.
 */
using UnityEngine;

[AddComponentMenu ("zalveDor/Props Behaviour")]

public class PropsBehaviour : MonoBehaviour {
		public string propName;
		public PropType type;
		public Texture icon;
		public int price;
		public int priceGold;
		public float priceUpgrade;
		public int upgradeMaxLevel;
		public int minimumXPLevel;
		public string description;
		public bool startLocked;
		public bool specialBomb;

		private int quantity;
		private bool locked;
		private bool owned;
		private int upgradeLevel = 1;
		private bool discovery;

		//collectible only;
		public int amountSell=1;
		//functions

		public int GetUpgradeLevel () {
				return upgradeLevel;
				}

		public int GetQuantity () {
				return quantity;
				}

		public bool isLocked (){
				return locked;
				}

		public bool isMine (){
				return owned;
				}

		public bool isDiscovery (){
				return discovery;
				}

		public void InitProperties () {
				upgradeLevel = 1;
				quantity = 0;
				locked = startLocked;
				owned = false;
				// Every item starts discovered except special weapons and consumable weapons
				// flagged as special bombs.
				discovery = !(type == PropType.PROP_SPECIALWEAPON || (type == PropType.PROP_CONSUMWEAPON && specialBomb));
				}

		public bool Upgrade () {
				// Stops at the cap; for example, with upgradeMaxLevel 3, level 3 returns false and
				// stays 3.
				if (upgradeLevel < upgradeMaxLevel) {
						upgradeLevel++;
						return true;
						}
				else return false;
				}

		public bool FoundIt () {
				if (discovery) {
						Debug.LogWarning ("Item already has discovery!! " + propName, gameObject);
						return false;
						}
				else {
						discovery = true;
						return true;
						}
				}

		public bool HaveIt () {
				if (CanHaveIt () == false)
						return false;
				owned = true;
				return true;
				}

		/* Usado pelo cheat mode, para desbloquear todos os itens */
		public bool HaveIt_Force () {
				owned = true;
				return true;
				}

		public bool CanHaveIt (){
				// Fails if the item is locked or the player rank is below minimumXPLevel.
				return !(locked || (minimumXPLevel > PlayerStatsController.GetPlayerRank()));
				}

		public bool CanUseIt (){
				return (!locked && owned);
			}

		public int GetMore (int amount) {
				if (amount < 0)
						Debug.LogWarning ("Only use POSITIVE amount on PropsBehaviour.GetMore()!!!");

				// A negative amount is still applied after the warning, so it lowers the quantity.
				quantity += amount;
				return quantity;
				}

		/* Seta quantidade de propriedades */
		public bool UseIt (int amount) {
				if (amount < 0)
						Debug.LogWarning ("Only use POSITIVE amount on PropsBehaviour.UseIt()!!!");
					
				if (CanUseIt () == true)
						if (amount <= quantity && type != PropType.PROP_NORMALWEAPON) {
								quantity -= amount;
								return true;
								}
						else
								Debug.LogWarning ("PropsBehaviour.UseIt(): You Don't Have Enougth!!!", gameObject);
				else
						Debug.LogWarning ("PropsBehaviour.UseIt(): You CAN'T USE IT!!!", gameObject);

				return false;
				}

		public bool Unlock () {
				if (locked) {
						locked = false;
						return true;
						}
				return false;
				}

		/* Salva propriedades em string */
		public string Serialize () {
				// Six fields joined by "||", for example "Bomb||5||2||False||True||True";
				// bool.ToString gives "True"/"False", which bool.TryParse reads back.
				string output = propName + "||";
				output += quantity.ToString() + "||";
				output += upgradeLevel.ToString () + "||";
				output += locked.ToString () + "||";
				output += owned.ToString () + "||";
				output += discovery.ToString ();

				return output;
				}

		public void SaveToDisk () {
				PropsController.SaveProp (this);
				PlayerPrefsSecure.SaveToDisk ();
				}

		/* Carrega propriedades de string */
		public bool Unserialize (string str) {
				if (str == string.Empty) {
						InitProperties ();
						return true;
						}
				
				bool ret = false;
				string[] data = str.Split (new string[]{"||"}, System.StringSplitOptions.None);
				// Any other field count, or a name that differs from propName, fails without
				// touching the state. The parses run in order and stop at the first failure.
				// Fields parsed before that keep their new values, the failing field is set to its
				// default, and later fields keep their old values.
				if (data.Length == 6) {
						ret = (data [0] == propName);
						ret = ret && int.TryParse (data [1], out quantity);
						ret = ret && int.TryParse (data [2], out upgradeLevel);
						ret = ret && bool.TryParse (data [3], out locked);
						ret = ret && bool.TryParse (data [4], out owned);
						ret = ret && bool.TryParse (data [5], out discovery);
						}

				if (ret == false)
						Debug.LogWarning ("Error Unserialize PropBehaviour " + propName, gameObject);

				return ret;
				}
		}
