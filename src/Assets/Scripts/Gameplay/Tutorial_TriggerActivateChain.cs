/*
 * Once a Ball enters, reports a trigger hit to the tutorial manager, switches on the next trigger
 * in the chain and switches itself off, so each link fires at most once.
 */
using UnityEngine;

public class Tutorial_TriggerActivateChain : MonoBehaviour 
{
	public Transform triggerToActivate;
	private bool alreadyTriggered = false;
	
	// Use this for initialization
	void Start () 
	{
		alreadyTriggered = false;
	}
	
	void OnTriggerEnter (Collider other) 
	{
		if(alreadyTriggered)
		{
			return;
		}
		
		if(null == other.GetComponent<Ball>())
		{
			return;
		}
		
		alreadyTriggered = true;
		
		TutorialManager.GetInstance().HandleTutorialEvent(TutorialEvents.TE_TRIGGER_HIT);

		if(null != triggerToActivate)
		{
			triggerToActivate.gameObject.SetActive(true);
		}
		gameObject.SetActive(false);
	}
}
