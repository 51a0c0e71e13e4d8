using UnityEngine;

public class MascotMeshColourFromCountry : MonoBehaviour {
	
	/// <summary>
	/// Start and Update have no bodies, so attaching this has no effect.
	/// </summary>
	void Start () {
		
	}//Start()
	
	
	void Update () {
	
	}//Update()
	
}//class MascotMeshColourFromCountry
