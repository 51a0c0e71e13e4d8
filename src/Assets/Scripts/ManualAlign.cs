/*
 * Each frame sets the object's local x from the screen aspect ratio, keeping the y and z it had at
 * Start.
 */
using UnityEngine;

public class ManualAlign : MonoBehaviour {
	
	public bool alignLeft = false;
	public bool alignRight = false;
	
	Vector3 alignedPosition = new Vector3(0,0,0);
	
	void Start () {
		alignedPosition = gameObject.transform.localPosition;
	}//Start()
	
	
	void Update () {
		if(alignLeft)
		{
			// On a 16:9 screen x becomes -0.34 × 1.78 ≈ -0.60; alignLeft wins if both flags are
			// set.
			alignedPosition.x = -0.34f * ((float)Screen.width / Screen.height);
			gameObject.transform.localPosition = alignedPosition;
		}
		else if(alignRight) {
			alignedPosition.x = 0.34f * ((float)Screen.width / Screen.height);
			gameObject.transform.localPosition = alignedPosition;
		}
	}//Update()
	
}//class ManualAlign
