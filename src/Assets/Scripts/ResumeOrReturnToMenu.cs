/*
 * A pause-menu button whose click depends on LevelSession state: a completed level goes to the
 * empty menu scene, running out of time reloads the level, and otherwise play resumes. Each path
 * sets Time.timeScale back to 1, undoing the pause. Without a LevelSession the click does nothing.
 */
using UnityEngine;


public class ResumeOrReturnToMenu : MonoBehaviour {
	
	public Ball playerBall;
	public GameObject pauseMenuHierarchy;
	public Camera levelCamera;
	public HandlePauseButton pauseButton;

	void Start () {
		if(playerBall == null) {
			Debug.LogError( "Player Ball not hooked into ResumeOrReturnToMenu script!" );
		}
		
		if(pauseMenuHierarchy == null) {
			Debug.LogError( "Pause Menu Hierarchy not hooked into ResumeOrReturnToMenu script!" );
		}
		
		if(levelCamera == null) {
			Debug.LogError( "No Level Camera hooked up to ResumeOrReturnToMenu script (necessary for Audio-Listener juggling)" );
		}
		
		if(pauseButton == null) {
			Debug.LogError( "No pause button hooked up to ResumeOrReturnToMenu script... cannot re-activate pause button!" );
		}
	}//Start()
	
	
	void OnMouseDown() {
		if(LevelSession.GetInstance() != null) {
			if(LevelSession.GetInstance().IsLevelComplete()) {
				// Return to main menu
				if(GameSession.GetInstance() == null) {
					Debug.Log( "Skipping return to main menu as no GameSession present" );
					return;
				}
				
				Debug.Log( "Returning to the main menu!" );
				Time.timeScale = 1f;
				
				Application.LoadLevel( "emptylevel" );
				
				// The level camera and its AudioListener are switched off here and the menu camera
				// is switched on through GameSession.
				if(levelCamera != null) {
					levelCamera.enabled = false;
					AudioListener camAudio = levelCamera.GetComponent<AudioListener>();
					if(camAudio != null) {
						camAudio.enabled = false;
					}
				}
				
				GameSession.GetInstance().EnableMenuCamera();
			}
			else if(LevelSession.GetInstance().OutOfTime()) {
				Time.timeScale = 1f;
				Application.LoadLevel(Application.loadedLevelName);
				return;
			}
			else {
				// Hide pause menu, allow ball to move, etc
				if(playerBall != null) {
					// Resuming re-enables ball input, shows the pause button again and hides the
					// pause menu.
					playerBall.SetIgnoreInput(false);
				}
				Time.timeScale = 1f;
				
				if(pauseButton != null) {
					pauseButton.gameObject.SetActive(true);
				}
				
				if(pauseMenuHierarchy != null) { // so that we don't screw things up
					pauseMenuHierarchy.SetActive(false);
				}
			}
			
		}
	}//OnMouseDown()

}//class ResumeOrReturnToMenu
