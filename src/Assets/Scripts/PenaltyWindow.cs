using UnityEngine;

/// <summary>
/// A trigger that swallows the ball: it hides it, holds it for timeToHoldBall seconds, then throws
/// it out.
/// </summary>
public class PenaltyWindow : MonoBehaviour {

	public Vector3 throwOutVelocity = new Vector3(0.0f, 0.0f, 0.0f);
	public AudioClip ballHitSFX; // Hit the net? Hit the postman?
	
	public bool penalisePlayerForHit = false;
	
	float timeHoldingBall = 0.0f;
	Ball ballBeingHeld = null;
	float timeUntilHittable = 0.0f;
	float timeToHoldBall = 5.0f;
	
	void Start () {
		timeHoldingBall = 0.0f;
		ballBeingHeld = null;
		timeUntilHittable = 0.0f;
	}//Start()
	
	void Update () {
		if( ballBeingHeld != null ) {
			timeHoldingBall += Time.deltaTime;
			if(timeHoldingBall >= timeToHoldBall) {
				
				ballBeingHeld.renderer.enabled = true;
				// Leave kinematic before assigning velocity, otherwise the throw-out velocity does
				// not move the body.
				ballBeingHeld.rigidbody.isKinematic = false;
				ballBeingHeld.rigidbody.velocity = throwOutVelocity;
				
				timeHoldingBall = 0.0f;
				ballBeingHeld = null;
			}
			
		}
		else { // no ball being held, wait a little while so it isn't instantly grabbed
			// The 1.5 s set at pickup only counts down once the ball is released. The thrown-out
			// ball cannot be re-caught during that time.
			if(timeUntilHittable >= 0.0f) {
				timeUntilHittable -= Time.deltaTime;
			}
		}
	}//Update()
	
	void OnTriggerEnter( Collider other ) {
		
		if(timeUntilHittable > 0.0f) {
			return; // no trigger time has passed since last ball removal, so get out
		}
		
		if(other.GetComponent<Ball>() == null) { // it isn't the ball, so get out
			return;
		}
		
		ballBeingHeld = other.GetComponent<Ball>();
		if(ballBeingHeld != null) {
			ballBeingHeld.rigidbody.isKinematic = true;
			ballBeingHeld.renderer.enabled = false;
			timeUntilHittable = 1.5f;
		}
		
		if(ballHitSFX != null) {
			AudioSource.PlayClipAtPoint( ballHitSFX, gameObject.transform.position );
		}
		
		// Both the session count and the ball's own penalty handling happen only when the flag is
		// set.
		if(penalisePlayerForHit && LevelSession.GetInstance() != null) {
			LevelSession.GetInstance().IncrementPenalties();
			if(ballBeingHeld != null) {
				ballBeingHeld.PenaltyConcededFromImpact();
			}
		}

	}//OnTriggerEnter()

}//class PenaltyWindow
