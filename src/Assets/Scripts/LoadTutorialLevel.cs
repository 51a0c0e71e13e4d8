using UnityEngine;

/// <summary>
/// Convenience menu script: When attached to a menu's GUI object, will load a specific tutorial level
/// A fair duplication of LoadSublevel, but in this case we want to have the clean
/// naming convention of trainingXX and keep everything tidy.
/// </summary>
public class LoadTutorialLevel : MonoBehaviour {

	public int tutorialNumber = 0;
	public bool disableMenuCam = true;

	
	/// <summary>
	/// Binds a specific tutorial number to a GUI object in an interface, constructs the level
	/// name by convention and loads based on the tutorialNumber provided.
	/// </summary>
	void OnMouseDown() {

		if(tutorialNumber < 1)
		{
			Debug.LogWarning("Invalid tutorialNumber specified");
			return;
		}

		// Tutorial n needs tutorial n-1 complete, and the save index is zero-based. Tutorial 3
		// checks index 1. Tutorial 1 is always open.
		if(tutorialNumber > 1 && !SaveGameSystem.GetInstance().IsTutorialComplete( tutorialNumber - 2 ))
		{
			Debug.Log("Unable to load tutorial " + tutorialNumber + " because previous tutorials incomplete");
			return;
		}

		// Only a single digit fits the trainingXX pattern; 4 loads "training04".
		string sTutorialLevelName = "training0" + tutorialNumber;

		Debug.Log( "Loading tutorial-level " + sTutorialLevelName );

		Application.LoadLevel( sTutorialLevelName );

		if (disableMenuCam && GameSession.GetInstance() != null)
		{
			GameSession.GetInstance().DisableMenuCamera();
		}
	}//OnMouseDown()

}//class LoadTutorialLevel
