/*
 * Each frame copies the player's money and gold totals into two text meshes, zero-padded to at
 * least four digits.
 */
using UnityEngine;

public class MoneyBehaviour : MonoBehaviour {
	
	public TextMesh moneyAmount;
	public TextMesh goldAmount;
	
	void Start () {
	
	}
	
	
	void Update () {
	moneyAmount.text = PlayerStatsController.GetMoneyAmount().ToString("D4");
	goldAmount.text = PlayerStatsController.GetGoldAmount().ToString("D4");
	}

}
