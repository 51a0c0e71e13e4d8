using UnityEngine;

public class LevelSettings : MonoBehaviour {

	public float gravityIntensity = 9.81f;

	//-----------------------------------------------------------------------
	// If we have a non-standard level gravity, we set that up here. Quicker
	// than using Unity's inbuilt settings window and can be easily changed per-level!
	//-----------------------------------------------------------------------
	void Start () {
		// The sign is ignored. 9.81 or -9.81 leaves Physics.gravity as it is; any other value sets
		// downward gravity of that size.
		if( System.Math.Abs( gravityIntensity ) != 9.81f ) {
			Physics.gravity = new Vector3( 0.0f, -gravityIntensity, 0.0f );
		}
	}//Start()

	//put the standard gravity back, so that the next level doesn't run with this one's.
	void OnDestroy () {
		// Runs even if Start never changed gravity.
		Physics.gravity = new Vector3( 0.0f, -9.81f, 0.0f );
	}//OnDestroy()

}//class LevelSettings
