/*
 * On click, asks the linked TournamentProgress to reset the tournament; a missing link is only
 * logged at Start.
 */
using UnityEngine;

public class ResetTournament : MonoBehaviour {

	public TournamentProgress tournamentObject;
	
	void Start () {
		if(tournamentObject == null) {
			Debug.LogError( "No tournament provided to ResetTournament script" );
		}
	}//Start()
	
	
	void OnMouseDown() {
		if( tournamentObject != null ) {
			tournamentObject.ResetTournament();
		}
	}//OnMouseDown()
}//class ResetTournament
