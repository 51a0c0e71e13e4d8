/*
Attach this script to an object with a trigger Collider so that,
when the ball enters the trigger, the chosen sound effects play.
*/

using UnityEngine;

public class PlayImpactSFX : MonoBehaviour {
	
	public AudioClip audioSFX;
	public AudioClip audioSFX2;
	
	public bool playOnce = false;
	bool alreadyPlayed = false;
	
	public float volumeScaleNorm = 1.0f;
	
	private float timeUntilTriggerable = 0.0f;
	float timeBetweenTriggerable = 0.5f;
	
	
	void Start () {
		alreadyPlayed = false;
		timeUntilTriggerable = 0.0f;
	}//Start()
	
	
	void Update() {
		if(timeUntilTriggerable > 0.0f) {
			timeUntilTriggerable -= Time.deltaTime;
		}
	}//Update()
	
	
	void OnTriggerEnter( Collider other ) {
		
		// With playOnce, only the first ball entry makes a sound.
		if( playOnce && alreadyPlayed ) {
			return;
		}
		
		// The 0.5 s cooldown stops a bouncing ball from stacking the same sound.
		if(timeUntilTriggerable > 0.0f) {
			return;
		} // no trigger time has passed since last ball bounce, so get out
		
		if(other.GetComponent<Ball>() == null) { // it isn't the ball, so get out
			return;
		}
		
		if( audioSFX != null ) {
			// Played at the ball's position, not at this object's.
			AudioSource.PlayClipAtPoint( audioSFX, other.gameObject.transform.position, volumeScaleNorm );
		}
		
		if( audioSFX2 != null ) {
			AudioSource.PlayClipAtPoint( audioSFX2, other.gameObject.transform.position, volumeScaleNorm );
		}
		
		// Counts as played even when both clips are null.
		alreadyPlayed = true;
		timeUntilTriggerable = timeBetweenTriggerable;

	}//OnTriggerEnter()
	
}//class PlayImpactSFX
