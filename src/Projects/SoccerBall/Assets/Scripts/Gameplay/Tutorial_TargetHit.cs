/*
 * Reports one target hit to the tutorial manager when a Ball first touches this object, either by
 * entering its trigger or by colliding with it. alreadyHit is shared, so both paths together
 * report only once.
 */
using UnityEngine;

public class Tutorial_TargetHit : MonoBehaviour 
{
	private bool alreadyHit = false;
	
	// Use this for initialization
	void Start () 
	{
		alreadyHit = false;
	}
	
	void OnTriggerEnter (Collider other) 
	{
		if(alreadyHit)
		{
			return;
		}
		
		if(null == other.GetComponent<Ball>())
		{
			return;
		}
		
		alreadyHit = true;
		TutorialManager.GetInstance().HandleTutorialEvent(TutorialEvents.TE_TARGET_HIT);
	}
	void OnCollisionEnter (Collision other) 
	{
		if(alreadyHit)
		{
			return;
		}
		
		if(null == other.gameObject.GetComponent<Ball>())
		{
			return;
		}
		
		alreadyHit = true;
		
		TutorialManager.GetInstance().HandleTutorialEvent(TutorialEvents.TE_TARGET_HIT);
	}
}
