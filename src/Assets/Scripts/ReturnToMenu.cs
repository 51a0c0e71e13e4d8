using UnityEngine;

public class ReturnToMenu : MonoBehaviour {
	
	public Camera levelCamera;

	void Start () { // to make sure we've got everything in place that we need to return to the menu
		if(levelCamera == null) {
			Debug.LogError( "No Level Camera hooked up to ReturnToMenu script (necessary for Audio-Listener juggling)" );
		}
	}//Start()
	
	
	void OnMouseDown() {
		if(GameSession.GetInstance() == null) {
			Debug.Log( "Skipping return to main menu as no GameSession present" );
			return;
		}
		
		Debug.Log( "Returning to the main menu!" );
		// Reset before loading because Time.timeScale carries over into the next scene.
		Time.timeScale = 1f;
		
		Application.LoadLevel( "emptylevel" );
		
		// Disabled so that two AudioListeners are not active once the menu camera is enabled.
		if(levelCamera != null) {
			levelCamera.enabled = false;
			AudioListener camAudio = levelCamera.GetComponent<AudioListener>();
			if(camAudio != null) {
				camAudio.enabled = false;
			}
		}
				
		GameSession.GetInstance().EnableMenuCamera();
	}//OnMouseDown()
	
}//class ReturnToMenu
