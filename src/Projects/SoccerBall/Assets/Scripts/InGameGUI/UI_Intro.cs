/*
 * When this object is clicked, moves target by cameraOffset along target's own local axes and
 * plays both clips at this object's position. A missing target or a zero offset is only logged at
 * start.
 */
using UnityEngine;

public class UI_Intro : MonoBehaviour 
{
	public Transform target; 
	public Vector3 cameraOffset;
	public AudioClip audioSFX;
	public AudioClip audioSFX2;
	
	// Use this for initialization
	void Start () 
	{
		if(null == target)
		{
			Debug.LogError ("No Target provided for UI_Intro script");
		}
		
		if(Vector3.zero == cameraOffset)
		{
			Debug.LogError("No offset provided for UI_Intro script");
		}
	}
	
	void OnMouseDown()
	{
		if(null != target)
		{
			target.Translate(cameraOffset);
		}
		
		if(audioSFX != null)
		{
			AudioSource.PlayClipAtPoint(audioSFX, gameObject.transform.position);
		}
		
		if(audioSFX2 != null)
		{
			AudioSource.PlayClipAtPoint(audioSFX2, gameObject.transform.position);
		}
	}
}
