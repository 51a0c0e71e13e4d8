/*
 * Follows target with a damped camera move that centres it on screen, except for the height, which
 * is scaled: yOffset 2, yMultiply 0.5 and destination 6 give 2 + 3 = 5.
 */
using UnityEngine;

public class UI_CamCtrl : MonoBehaviour 
{
	public Transform target;
	
	public float dampTime = 0.3f;
	public float yOffset = 2;
	public float yMultiply = 0.5f;
	private Vector3 velocity = Vector3.zero;
	
	void Update () 
	{
		if (target) {
		
	        Vector3 point = camera.WorldToViewportPoint (target.position);
	        Vector3 delta = target.position - camera.ViewportToWorldPoint (new Vector3 (0.5f, 0.5f, point.z));
			
			Vector3 destination = transform.position + delta;
			destination.y = yOffset + destination.y * yMultiply;
			
			
			transform.position = Vector3.SmoothDamp (transform.position, destination, ref velocity, dampTime);
		}
	}
}
