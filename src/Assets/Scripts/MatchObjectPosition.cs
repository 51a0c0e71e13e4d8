/*
 * Each frame places this object at the target's world position plus a fixed world-space offset;
 * with no target it only warns at Start and stays put.
 */
using UnityEngine;

public class MatchObjectPosition : MonoBehaviour {
	
	public GameObject	objectToMatch;
	public Vector3		worldOffset;
	
	void Start () {
		if( objectToMatch == null ) {
			Debug.LogWarning( "No object set on MatchObjectPosition script" );
		}
	}//Start()
	
	
	void Update () {
		if( objectToMatch != null ) {
			gameObject.transform.position = objectToMatch.transform.position + worldOffset;
		}
	}//Update()

}//class MatchObjectPosition
