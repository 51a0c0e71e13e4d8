using UnityEngine;

// Allows the player to shift camera around based on tournament progression
// that is, when the "Tournament" launch button is clicked from the team select
// if no tournament has started, camera should remain on the team you're playing
// as, so the player doesn't have to readjust the camera to the team selected
public class TournamentSelect : MonoBehaviour 
{
	public Transform target;
	public Vector3 cameraOffsetForTeamSelect;
	public Vector3 cameraOffsetForTournament;
	
	public AudioClip audioSFX;
	public AudioClip audioSFX2;
	
	public TournamentProgress tournamentObject = null;
	
	/// <summary>
	/// This value is passed as requireCompletedTutorial-1, so the default of 5 checks step 4.
	/// </summary>
	public int requireCompletedTutorial = 5; // can't access this screen until they've gone through the tutorial (default 5 menu moves)
	
	// Use this for initialization
	void Start () 
	{
		if(target == null)
			Debug.LogError("No Target provided for TournamentSelect script");
		
		// A zero offset is treated as unset, since translating by it would not move the target.
		if(cameraOffsetForTeamSelect == Vector3.zero)
			Debug.LogError("No offset provided for TournamentSelect script to-teamselect");

		if(cameraOffsetForTournament == Vector3.zero)
			Debug.LogError("No offset provided for TournamentSelect script to-tournament");
		
		if(tournamentObject == null)
			Debug.LogError("No TournamentProgress provided for TournamentSelect script");
	}

	// Click launches the target to one degree or the other, depending on if a tournament is in progress
	// this allows the player to keep their team selection in the button above selected
	void OnMouseDown()
	{	
		// Before the tutorial step is done a click does nothing, not even the sounds.
		if(! SaveGameSystem.GetInstance().IsTutorialComplete(requireCompletedTutorial-1))
		{
			return;
		}

		// Translate moves relative to the current position, so each accepted click shifts the
		// target again.
		if(target != null)
		{
			// With no TournamentProgress, the team-select offset is used, as when no tournament is
			// in progress.
			if(tournamentObject == null)
			{
				target.Translate(cameraOffsetForTeamSelect);	
			}
			else if(tournamentObject.IsTournamentInProgress())
			{
				target.Translate(cameraOffsetForTournament);
			}
			else
			{
				target.Translate(cameraOffsetForTeamSelect);	
			}
		}
			
		if(audioSFX != null)
		{
			AudioSource.PlayClipAtPoint(audioSFX, this.gameObject.transform.position);
		}

		if(audioSFX2 != null)
		{
			AudioSource.PlayClipAtPoint(audioSFX2, this.gameObject.transform.position);
		}
	}
}
