/*
 * Counts down a splash timer, then moves the target by cameraOffset and plays the menu music clip.
 */
using UnityEngine;

public class SplashScreenScript : MonoBehaviour {

	public Transform target;
	public Vector3 cameraOffset;

	public AudioClip menuMusicSFX;	
	
	private float timeOnSplashscreen = 3.0f;
	
	// Use this for initialization
	void Start () {
			
	if ( target == null )
	{
		Debug.LogError ("No Target provided for UI_Intro script");
	}

	if ( cameraOffset == Vector3.zero )
	{
		Debug.LogError ("No offset provided for UI_Intro script");
	}
		
	if ( menuMusicSFX == null )
	{
		Debug.LogError ("No menu music to trigger at the end of splash-screen");
	}
		
	if ( timeOnSplashscreen < 0 )
	{
		timeOnSplashscreen = 0.01f;
	}
	}
	
	// Update is called once per frame
	void Update () {
		// The timer drops below zero on a single frame, so the move and music happen once; after
		// that this check fails and Update does nothing.
		if ( timeOnSplashscreen >= 0 )
		{
			timeOnSplashscreen -= Time.deltaTime;
			if ( timeOnSplashscreen < 0 )
			{
				if( target != null )
				{
					target.Translate(cameraOffset);
				}
				if ( menuMusicSFX != null )
				{
					// Played at this object's position at volume 0.3 through a temporary audio
					// source.
					AudioSource.PlayClipAtPoint(menuMusicSFX, gameObject.transform.position, 0.3f);
				}
			}
		}
	}
}
