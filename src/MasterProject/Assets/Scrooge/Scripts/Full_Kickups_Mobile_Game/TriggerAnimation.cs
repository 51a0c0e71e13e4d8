using UnityEngine;

[RequireComponent(typeof(Animation))]
public class TriggerAnimation : MonoBehaviour 
{
	private Animation hitAnim;
	private bool animPlayed;
	// Use this for initialization
	void Start () 
	{
		hitAnim = GetComponent<Animation>();
		if(hitAnim == null)
		{
			Debug.LogError("No Animation component on TriggerAnimation");
		}
		animPlayed = false;
	}
	
	void OnTriggerEnter(Collider other) 
	{
		// This fires once per object; later balls are ignored.
		if(animPlayed)
			return;
		
		Ball ball = other.GetComponent<Ball>();
		if(ball == null)
			return;
		
		animPlayed = true;
		
		// award the bonus time and the goal for the hit
		if(LevelSession.GetInstance() != null)
		{
			// Without a LevelSession no reward is given, but the animation still plays.
			LevelSession.GetInstance().AddBonusTime(3.0f);
			LevelSession.GetInstance().BankKickups(); // commit all kickups
			LevelSession.GetInstance().IncrementGoals();
			ball.GoalScoredFromImpact();
		}

		Debug.Log (hitAnim);
		hitAnim.Play();	
	}
}
