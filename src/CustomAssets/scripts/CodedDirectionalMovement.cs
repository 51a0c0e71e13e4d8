using UnityEngine;

//CodedDirectionalMovement.cs
//script that enables an object to move in a given direction altogether, in one use case for the unified level campaign.
public class CodedDirectionalMovement : MonoBehaviour {
	//velocity to move the given object at during the transition.
	public Vector3 targetVelocity = new Vector3(0f,0f,0f);

	//whether to ease into the given velocity, or to get it there instantly.
	public bool instantVelocity = true;
	public float timeToVelocity = 0.5f;
	
	//whether to do a hard reset on the velocity every frame to ensure it stays the specified speed.
	public bool maintainVelocity = true;
	
	//variables used for resetting and easing into the desired velocity.
	private Vector3 refVelocity = Vector3.zero;
	private Vector3 manualVelocity = Vector3.zero;
	
	void Start(){
		//can't use 0 as the smooth value of the time if we're not going instant (will throw divide by 0 error)
		if(timeToVelocity <= 0f){
			timeToVelocity = 0.01f;
		}
		
		//have to instantly set up the rigidbody so that it doesn't explode from its current position (if the rigidbody is enabled)
		if(instantVelocity && gameObject.rigidbody != null && !gameObject.rigidbody.isKinematic){
			gameObject.rigidbody.velocity = targetVelocity;
		}
	}

	//every frame, will ease the object into the correct velocity for the determined transition, under one of two transitions.
	void Update () {
		//RIGIDBODY CASE
		if(gameObject.rigidbody != null && !gameObject.rigidbody.isKinematic){
			//want to either force the object into the correct velocity, or do an ease busing smoothdamp
			if(instantVelocity && maintainVelocity){
				gameObject.rigidbody.velocity = targetVelocity;
			}else if(!instantVelocity){
				// Runs per frame, not per physics step, so damping follows frame rate.
				gameObject.rigidbody.velocity = Vector3.SmoothDamp(gameObject.rigidbody.velocity, targetVelocity, ref refVelocity, timeToVelocity);
			}
		}else{
			//MANUAL VELOCITY CASE; if object is a kinematic or non-rigidbody object, will interpolate velocities in a slightly different manner, using the buddy manualVelocity.
			if(instantVelocity){
				manualVelocity = targetVelocity;
			}else{
				// refVelocity is shared by both paths, so damping state carries over if the
				// rigidbody changes.
				manualVelocity = Vector3.SmoothDamp(manualVelocity, targetVelocity, ref refVelocity, timeToVelocity);
			}
			
			//add the velocity increment to the current position.
			transform.position += manualVelocity * Time.deltaTime;
		}
	}
}
