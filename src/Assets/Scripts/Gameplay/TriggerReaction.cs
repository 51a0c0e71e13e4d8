/*
 * Passes each Ball entering this trigger on to the linked TriggerRagdoll's hit reaction; other
 * colliders and a missing link are skipped.
 */
using UnityEngine;

public class TriggerReaction : MonoBehaviour
{
	public TriggerRagdoll link;
	
	// Use this for initialization
	void Start () 
	{
		if(null == link)
		{
			Debug.LogError("No target TriggerRagdoll specified for TriggerReaction");
		}
	}
	
	void OnTriggerEnter (Collider other) 
	{
		if(null == other.GetComponent<Ball>())
		{
			return;
		}
		
		if(link)
		{
			link.triggerReaction();
		}
	}
}
