/*
 * Passes a fixed tournament level number to the linked TournamentProgress when this object is
 * clicked; Start only logs setup errors and never blocks the click.
 */
using UnityEngine;

public class LoadTournamentLevel : MonoBehaviour {
	
	public TournamentProgress tournamentObject;
	public int tournamentLevel = 0;
	
	void Start () {
		if(tournamentObject == null) {
			Debug.LogError( "No tournament object provided to LoadTournamentLevel script" );
		}
		
		if(tournamentLevel < 1 || tournamentLevel > 7) {
			Debug.LogError( "Invalid tournament level specified" );
		}
	}//Start()
	
	
	void OnMouseDown() {
		if( tournamentObject != null ) {
			tournamentObject.LoadTournamentLevel( tournamentLevel );
		}
	}//OnMouseDown()
}//class LoadTournamentLevel
