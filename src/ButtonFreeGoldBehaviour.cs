/*
 * Destroys its object at start; on touch release it opens the offer wall, adding the stored
 * Facebook birth year and gender when they are present.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ButtonFreeGoldBehaviour : MonoBehaviour {	
	// Use this for initialization
	void Start () {
		Destroy(gameObject);
	}
	
	void OnTouchExit()
	{
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		
		if(PlayerStatsController.fbUserBirthday != string.Empty)
		{
			// The birthday must be exactly MM/dd/yyyy or ParseExact throws; only the year is sent,
			// so 03/15/1990 gives 1990.
			DateTime bday = DateTime.ParseExact(PlayerStatsController.fbUserBirthday, "MM/dd/yyyy", null);
			parameters.Add("date_of_birth", bday.Year.ToString());
		}
		if(PlayerStatsController.fbUserGender != string.Empty)
		{
			parameters.Add("gender", PlayerStatsController.fbUserGender);
		}
		
		if(parameters.Count > 0)
		{
			AarkiBindingZalvedor.showOfferWall(parameters);
		}
		else
		{
			AarkiBindingZalvedor.showOfferWall();
		}
		
		LogEvents.logClickFreeGold();
	}
}
