using UnityEngine;

public class SnowFlake : MonoBehaviour {
	
	// So we can ensure we don't create lots of them if the ball bounces on them etc
	private bool alreadyCollided = false;
	
	// Use this for initialization
	void Start () {
		alreadyCollided = false;
	}
	
	void OnTriggerEnter(Collider other)
	{
		// Already done?
		if ( alreadyCollided )
		{
			return;
		}
		
		Ball oBall = other.GetComponent<Ball>();
		if ( oBall == null )
		{
			// Not the ball, so ignore
			return;
		}
		
		// Only use this part if the session exists...
		if ( LevelSession.GetInstance() != null )
		{
			// Each flake grants five seconds of bonus time, once only.
			LevelSession.GetInstance().AddBonusTime(5.0f);
		}
			
		// Set even without a session, so the flake is used up either way.
		alreadyCollided = true;
	}		
}
