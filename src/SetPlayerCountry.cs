/*
 * On mouse click, passes playerCountryValue and true to the GameSession's SetPlayerCountry, doing
 * nothing without a session.
 */
using UnityEngine;

public class SetPlayerCountry : MonoBehaviour {
	
	public int playerCountryValue = 0;
	
	 void OnMouseDown()
	 {
		if ( GameSession.GetInstance() == null )
		{
			Debug.Log("Skipping return to main menu as no GameSession present");
			return;
		}
		
		GameSession.GetInstance().SetPlayerCountry(playerCountryValue, true);
	}
}
