using UnityEngine;

//Controls the animations for the open and look animations of the carnival powerup eyes.
//this is identified using a carnival animator state controller. See the individual mecanim graph
//for more information on the structures used.
[RequireComponent(typeof (Animator))]
public class CarnivalEye : MonoBehaviour {
	//whether or not the eyes are supposed to be open in the inspector
	public bool openEyes = false;
	
	private Animator carnivalAnimator;
	private bool previousOpenEyes = false;
	/// <summary>
	/// Set once per object lifetime. After the first ball, Look never fires again, even after the
	/// eyes reopen.
	/// </summary>
	private bool alreadyTriggered  = false;
	
	void Start(){
		//get the animator component. If animator is unavailable, will throw a ton of errors.
		carnivalAnimator = GetComponent<Animator>();
		if(carnivalAnimator == null){
			Debug.LogError("No animator object on CarnivalEye script gameObject");
		}
		
		alreadyTriggered = false; //only want one trigger per game.
	}
	
	void Update(){
		//trigger reopen of the eyes if the gameobject has ResetCarnivalMode() called from wherever
		//it's stored. The inspector checkbox mimics isOpenEyes.
		if(openEyes != previousOpenEyes){
			carnivalOpenEyes();
			previousOpenEyes = openEyes;
		}
	}
	
	/// <summary>
	/// Needs a trigger collider. Only objects with a Ball component count.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		if(alreadyTriggered) return;
		
		//ignore all non-ball collisions
		if(other.GetComponent<Ball>() == null) return;
		
		//anything else that hits the collider counts as "seeing" the ball and will activate the eye.
		if(carnivalAnimator){
			carnivalAnimator.SetTrigger("Look");
		}
		alreadyTriggered = true;
	}
	
	//just opens the eyes again.
	public void carnivalOpenEyes(){
		if(carnivalAnimator){
			carnivalAnimator.SetTrigger("Open");
		}
	}
}
