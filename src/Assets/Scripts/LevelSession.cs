using UnityEngine;

/// <summary>
/// Per-level state as a singleton. The most recently enabled instance replaces any older one and
/// survives scene loads.
/// </summary>
public class LevelSession : MonoBehaviour {
	
	// Singleton pattern. Use "LevelSession.GetInstance()" to get the current, already present LevelSession.
	private static LevelSession s_Instance = null;

	public float timeLeft = 90f; // No more static - it makes it easier to see in inspectors
	float prevTime = 90f;
	bool countingDown = true;
	int kickups = 0;
	int bankedKickups = 0;

	public TextMesh kickupLabel;
	public TextMesh timeLabel;
	public bool infiniteTime = false;

	int goal = 0;
	public TextMesh goalLabel;
	
	int penalty = 0;
	
	float floorHeight = 0f;
	
	public AudioClip scoreSFX;
	public AudioClip[] allScoreSFX;
	public AudioClip concedeSFX;
	public AudioClip finalWhistleSFX;
	public AudioClip startWhistleSFX;
	
	
	bool haveCheckpoint = false;
	Vector3 checkpointPosition = new Vector3( 0.0f, 0.0f, 0.0f );

	bool isLevelComplete = false;

	public GameObject outOfTimeObject;
	public HandlePauseButton pauseButton;
	
	//-----------------------------------------------------------------------
	// If there is an existing instance, destroy it -- we want to overwrite
	//-----------------------------------------------------------------------
	void OnEnable()                                                         
	{
		// Destroy is deferred to the end of the frame. By the time the old instance's OnDestroy
		// runs, s_Instance already points here, so it is left alone.
		if ( s_Instance != null && s_Instance != this )
		{
			Destroy( s_Instance.gameObject );
			s_Instance = null;
		}
		
		s_Instance = this;
		// Kept across loads. A LevelSession in the next scene replaces this one through the check
		// above.
		DontDestroyOnLoad( this.gameObject );
	}//OnEnable()



	//-----------------------------------------------------------------------
	// At start, wipe any level save-states
	//-----------------------------------------------------------------------
	void Start () {
		floorHeight = 0f;
		
		haveCheckpoint = false;

		countingDown = true;

		isLevelComplete = false;

		goal = 0;
		penalty = 0;
		if (goalLabel != null) {
			goalLabel.text = "x" + goal.ToString();
		}
	}//Start()


	//-----------------------------------------------------------------------
	// Simple timer display
	//-----------------------------------------------------------------------
	void Update() {
		
		if (!infiniteTime && countingDown) {
			timeLeft -= Time.deltaTime;
			if(timeLabel != null) {
				// Negative time shows as "0". "f0" rounds, so 0.4 seconds shows "0" and 89.6 shows
				// "90".
				timeLabel.text = ( timeLeft >= 0 ) ? timeLeft.ToString( "f0" ) : "0";
			}

			// Fires once, on the frame the timer crosses -1. This gives a full second at "0"
			// before the whistle. Example: prevTime -0.98 and timeLeft -1.01 fires it; the next
			// frame prevTime is -1.01, so it does not repeat. Bonus time that lifts timeLeft back
			// above -1 re-arms it.
			if(timeLeft <= -1 && prevTime > -1)
			{
				if(finalWhistleSFX != null)
					AudioSource.PlayClipAtPoint(finalWhistleSFX, gameObject.transform.position);
				if(outOfTimeObject != null)
					outOfTimeObject.SetActive(true);
				if(pauseButton != null)
					pauseButton.TriggerPauseMenu();
			}
			
			// Only tracked while counting, so pausing the countdown freezes the crossing check
			// too.
			prevTime = timeLeft;
		}
	}//Update()


	//-----------------------------------------------------------------------
	// Let go of singleton, if we're it
	//-----------------------------------------------------------------------
	void OnDestroy()                                                        
	{
		if ( s_Instance == this )
				s_Instance = null;

	}//OnDestroy()


	//-----------------------------------------------------------------------
	// Singleton instance retrieval.
	//-----------------------------------------------------------------------
	public static LevelSession GetInstance() {
		// The error is only logged and null is returned, so every caller must null-check.
		if ( s_Instance == null ) {
			Debug.Log("ERROR: Attempting to retrieve instance before it exists. Returning null");
		}
		return s_Instance;
	}//GetInstance()


	//-----------------------------------------------------------------------
	// Self-explanatory!
	//-----------------------------------------------------------------------
	public void RestartLevel() {
		Application.LoadLevel( Application.loadedLevelName );
	}

	//-----------------------------------------------------------------------
	// Mark another kickup
	//-----------------------------------------------------------------------
	public void IncrementKickups() {
		kickups++;
		if(kickupLabel != null) {
			kickupLabel.text = kickups.ToString();
		}

	}//IncrementKickups()


	//-----------------------------------------------------------------------
	// When a goal is scored, we bank only progress towards that goal
	//-----------------------------------------------------------------------
	public void BankKickups() {
		// Snapshot taken at a goal. RevertKickupsToBanked restores exactly this value.
		bankedKickups = kickups;
	}//BankKickups()


	//-----------------------------------------------------------------------
	// Convenience method, as this will be a common transition. If an attempt is failed, we will revert to "banked"
	// number of kickups - as, technically, kickups made are banked at the same time as goals are scored, it can be
	// a little cofusing
	//-----------------------------------------------------------------------
	public void RevertKickupsToBanked() {
		kickups = bankedKickups;
		if(kickupLabel != null) {
			kickupLabel.text = kickups.ToString();
		}

	}//RevertKickupsToBanked()


	//-----------------------------------------------------------------------
	// Mark another goal (for registering when a goal is scored)
	//-----------------------------------------------------------------------
	public void IncrementGoals() {
		goal++;
		if(goalLabel != null) {
			goalLabel.text = "x" + goal.ToString();
		}

		if(allScoreSFX != null)
		{
			// The int overload excludes the max, giving 0..Length-1. For an empty array it returns
			// 0, which the Length check rejects, so only the warning is logged.
			int iRandomScoreSFX = Random.Range(0, allScoreSFX.Length);
			if(allScoreSFX.Length > iRandomScoreSFX && allScoreSFX[iRandomScoreSFX] != null)
			{
				// Needs an AudioSource on this GameObject. Goal clips play at 0.2 volume.
				audio.PlayOneShot(allScoreSFX[iRandomScoreSFX], 0.2f);
			}
			else
			{
				Debug.LogWarning("Warning, random goal clip index out of bounds or value is null");
				if(allScoreSFX.Length > 0 && allScoreSFX[0] != null)
				{
					audio.PlayOneShot(allScoreSFX[0], 0.2f);
				}
			}
		}

	}//IncrementGoals()


	//-----------------------------------------------------------------------
	// Mark another penalty (for registering when a foul is made)
	//-----------------------------------------------------------------------
	public void IncrementPenalties() {
		penalty++;
		if(goalLabel != null) {
			goalLabel.text = "x" + goal.ToString();
		}
		if(concedeSFX != null)
		{
			audio.PlayOneShot(concedeSFX, 0.2f);
		}

	}//IncrementPenalties()


	//-----------------------------------------------------------------------
	// Add a faff-tonne of bonus time to the player's account. No thanks required.
	//-----------------------------------------------------------------------
	public void AddBonusTime( float fSeconds ) {
		// A negative value subtracts time. The label is clamped the same way as in Update.
		timeLeft += fSeconds;

		if( timeLabel != null ) {
			timeLabel.text = ( timeLeft >= 0 ) ? timeLeft.ToString( "f0" ) : "0";
		}
	}//AddBonusTime()


	public void SetFloorHeight( float fFloorHeight ) {
		floorHeight = fFloorHeight;
	}//SetFloorHeight()


	public float GetFloorHeight() {
		return floorHeight;
	}//GetFloorHeight()


	public void SetCheckpointPosition( Vector3 position ) {
		checkpointPosition = position;
		haveCheckpoint = true;
	}//SetCheckpointPosition()


	//-----------------------------------------------------------------------
	// Retrieving a checkpoint position is all well and good, but we want to be able to
	// restart the level not only with the ball at that position, but with the rest of the
	// global level-parameters in their checkpoint, saved state. This should ONLY be used when
	//  all the level-objects have been reset to those states - i.e. after OnTriggerEntered(Platform)
	//-----------------------------------------------------------------------
	public void RestartFromCheckpoint( Ball playerBall ) {
		// Both fallbacks reload the whole level instead of returning to the checkpoint.
		if( playerBall == null ) {
			Debug.LogWarning( "Trying to restart from checkpoint with no ball specified. Will RestartLevel()" );
			RestartLevel();
			return;
		}

		if( !haveCheckpoint ) {
			Debug.Log( "RestartFromCheckpoint: No Checkpoint yet, so calling RestartLevel()" );
			RestartLevel();
			return;
		}

		// Only the ball is moved. All other level objects are expected to be back in their
		// checkpoint state already.
		playerBall.ResetToCheckpointPosition( checkpointPosition );
	}//RestartFromCheckpoint()


	public void SetCountingDown( bool bCountingDown ) {
		countingDown = bCountingDown;
	}//SetCountingDown()


	public void GetLevelStatsInformation( out int iScore, out int iGoals, out float fTimeLeft ) {
		// Truncated toward zero. With 3 goals and 12.345 s left the score is 3703. With zero goals
		// it is always 0.
		iScore = (int)( goal * timeLeft * 100 );
		iGoals = goal;
		fTimeLeft = timeLeft;
	}//GetLevelStatsInformation()

	public void MarkLevelComplete() {
		isLevelComplete = true;
	}//MarkLevelComplete()


	public bool IsLevelComplete() {
		return isLevelComplete;
	}//IsLevelComplete()


	public bool OutOfTime() {
		// True already at exactly zero, a second before the whistle in Update.
		return ( timeLeft <= 0 ) ? true : false;
	}//OutOfTime()


	public float GetTimeLeft() {
		return timeLeft;
	}//GetTimeLeft()

}//class LevelSession
