/*
 * On click, sets the time scale back to 1, undoing any pause, and reloads the current scene.
 */
using UnityEngine;

public class ReloadCurrentLevel : MonoBehaviour {
	
	void OnMouseDown() {
		Debug.Log("** Reloading current level [" + Application.loadedLevelName + "]! **" );
		Time.timeScale = 1f;
		Application.LoadLevel( Application.loadedLevelName );
	}//OnMouseDown()
	
}//class ReloadCurrentLevel
