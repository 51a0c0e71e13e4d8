/*
 * Loads the scene named in sublevelName when this object is clicked; an empty name is reported in
 * Start and stops the load on click.
 */
using UnityEngine;

public class LoadSublevel : MonoBehaviour {
	
	public string sublevelName = string.Empty;
	public bool disableMenuCam = true;
	
	
	void Start () {
		if( sublevelName == string.Empty ) {
			Debug.LogWarning( "No sub-level name provided, script will do nothing" );
		}
	}//Start()
	
	
	void OnMouseDown() {
		if( sublevelName == string.Empty ) {
			Debug.LogWarning( "No sub-level name provided on LoadSublevel script" );
			return;
		}
		
		Debug.Log( "Loading sub-level " + sublevelName );
		Application.LoadLevel( sublevelName );

		// Skipped when there is no GameSession, so the menu camera is left as it is.
		if (disableMenuCam && GameSession.GetInstance() != null)
		{
			GameSession.GetInstance().DisableMenuCamera();
		}
	}//OnMouseDown()

}//class LoadSublevel
