using UnityEngine;
using System;

/// <summary>
/// KnockOut turns this Animator off, so physics drives the bones after that.
/// </summary>
[RequireComponent(typeof(Animator))]
public class TriggerRagdoll : MonoBehaviour 
 {         
     //Animator reference to the character   
     Animator hitAnim;                         
     //Array of rigidbodies of each bone ot the character   
     Rigidbody[] boneRig;   
     //Array of colliders of each bone ot the character   
     Collider[] colliders;  
	
     // Use this for initialization   
     void Start ()  
      {       
		// Both arrays include components on this object itself as well as on its children.
		boneRig = GetComponentsInChildren<Rigidbody>(); 
		colliders = GetComponentsInChildren<Collider>();     
		
 		hitAnim = GetComponent<Animator>();         
		if( !hitAnim )
		{
			Debug.LogError("No Animator component found on TriggerRagdoll object");
		}
      }        

	/// <summary>
	/// Colliders are made solid and bodies non-kinematic before the Animator is switched off, so
	/// the bones are handed to physics.
	/// </summary>
	void KnockOut()
	{
		for(int i = 0; i < colliders.Length; ++i)
		{
			Collider col = colliders[i];
			if(null != col)
			{
		        col.isTrigger = false;    
			}
		}
		
		 //For each bone, switch off isKinematic so thet they are effected by gravity and collision.             
		for(int i = 0; i < boneRig.Length; ++i)
		{
			Rigidbody rb = boneRig[i];
			if(null != rb)
			{
				rb.isKinematic = false;
			}
		}
	     //Now switch off  the animation     
	     hitAnim.enabled = false;     
	}
	
	public void triggerReaction()
	{
		// The Animator controller needs a trigger parameter named "hit".
		hitAnim.SetTrigger("hit");
	}
	
	public void triggerRagdoll()
	{
		KnockOut ();
	}
 }
