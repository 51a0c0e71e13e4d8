/*
 * On the first Ball to enter this trigger, switches target's rigidbody to physics and applies the
 * set force and torque once; later entries are ignored.
 */
using UnityEngine;

public class TriggerForce : MonoBehaviour 
{
	public Transform target;
	public Vector3 addForce = Vector3.zero;
	public Vector3 addTorque = Vector3.zero;
	
	private bool forceAdded = false;
	
	// Use this for initialization
	void Start () 
	{
		forceAdded = false;
	}
	
	void OnTriggerEnter(Collider other) 
	{
		if(forceAdded)
		{ return; }
		if(null == other.GetComponent<Ball>())
		{
			return;
		}
		
		forceAdded = true;
		target.rigidbody.isKinematic = false;
		target.rigidbody.AddForce(addForce);
		target.rigidbody.AddTorque(addTorque);
	}
}
