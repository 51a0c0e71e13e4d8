using UnityEngine;

//isolated script for making the object persistent across loads.
public class AlwaysKeepLoaded : MonoBehaviour {
	//on start, make sure object is not destroyed on reload.
	//you can have this call always and then check against static variables in each level,
	//or simply have it turned off in individual scenes.
	void Start () {
		// Passing the component keeps its whole GameObject, which must be a root object for this
		// to work.
		Object.DontDestroyOnLoad(this);
	}
}
