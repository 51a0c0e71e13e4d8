using UnityEngine;

/// <summary>
/// Ok button for the tutorial. OnMouseDown only fires if this object has a collider.
/// </summary>
public class AcknowledgeTutorial : MonoBehaviour {	
	//set up a special camera for the tutorial for the firstrun to get around issues with reseting camera positions.
	public Tutorial_CamCtrl tutorialCamera;	
	
	//check if dev has entered the tutorial camera correctly
	void Start () {
		if (tutorialCamera == null) {
			Debug.LogError("No tutorial camera provided. Will not end tutorial.");
		}
	}
	
	//end the tutorial, hand control back the player and disable the Ok button.
	void OnMouseDown () {
		//if no tutorial camera, just don't do anything
		if (tutorialCamera == null){
			// The button stays active here, so this path never ends the tutorial.
			return;
		}
		
		//send message back to the tutorial camera, so that the player regains control of the ball.
		tutorialCamera.TutorialAcknowledged();
		
		//disable the Ok button
		gameObject.SetActive(false);
	}	
}
