/*
 * Shows a fading player sprite that reacts to any key press while the ball is in receive range and
 * accepting input. Update fades the sprite toward transparent every frame and calls animatePlayer
 * on a press. animatePlayer resets the alpha, alternates feet, fires a kick or tap Animator
 * trigger with a sound chosen by the ball's height above the LevelSession floor, then moves the
 * sprite beside the ball.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
[RequireComponent(typeof(Animator))]

public class PlayerSprite : MonoBehaviour {

	Animator playerAnimator;						
	SpriteRenderer spriteRenderer;					
	public Ball ball;								
	public AudioClip kickupSFX;
	public AudioClip kneeSFX;       				
	public AudioClip kickSFX;
	
	/// <summary>
	/// Extra vertical lift for the sprite, reset to 0 on each accepted press and set only in the
	/// highest tap band.
	/// </summary>
	float heightOffset = 0f;					
	/// <summary>
	/// Alpha the sprite jumps to on an accepted press; a kick overrides it with full opacity.
	/// </summary>
	public float spriteAlpha = 1f;					
	float spriteFade = 1f;							
	float fadespeed = 5f;                           
	string foot = "Left";                           
	/// <summary>
	/// Flipped before use, so the first press after Start, which sets it true, uses the right foot.
	/// </summary>
	bool leftFoot = true; 							


	// Use this for initialization
	void Start () {
		playerAnimator = GetComponent<Animator>();

		if (playerAnimator == null)
		{
			Debug.LogError("No Animator component on the PlayerSprite");
		}

		spriteRenderer = GetComponent<SpriteRenderer>();

		if (spriteRenderer == null)
		{
			Debug.LogError("No SpriteRenderer component on the PlayerSprite");
		}

		fadespeed = 5f;
        leftFoot = true;
	}//Start()
	
	
	// Update is called once per frame
	void Update () {
	
		// With fadespeed 5 at 60 fps each frame keeps about 92% of the alpha, so a fully opaque
		// sprite falls to about 0.5 in roughly 8 frames.
		spriteFade = Mathf.Lerp(spriteFade, 0, (Time.deltaTime * fadespeed));
		
		if (spriteRenderer != null)
		{
			spriteRenderer.color = new Color (1, 1, 1, spriteFade);
		}
		
		if (Input.anyKeyDown)
		{
			animatePlayer();
		}
	} //Update()
	
	
	void animatePlayer () {
		
		// Presses out of range or while the ball ignores input change nothing, not even the fade.
		if(!ball.IsWithinReceiveRange() || ball.ShouldIgnoreInput()) {
			return;
		}
		
		// Set before the Animator check, so the sprite still flashes when there is no Animator,
		// though it is not repositioned then.
		spriteFade = spriteAlpha;
		heightOffset = 0;

		if (playerAnimator == null)
		{
			return;
		}
		
		leftFoot = !leftFoot;
		
		if (leftFoot == true)
		{
			foot = "Left";
		}
		else 
		{
			foot = "Right";
		}

		// Animate player sprite at current level
		// Adjust sprite position accordingly
		float floorHeight = 0f;
		if (LevelSession.GetInstance() != null)
		{
			floorHeight = LevelSession.GetInstance().GetFloorHeight();
		}
		// Bands on this height pick the animation: (0, 1.5) tap01, [1.5, 3) tap02, [3, 6) tap03
		// with the knee sound, [6, 9) tap04, [9, 15) tap05; at 0 or below, or 15 and above, no
		// trigger fires but the sprite still moves. Example: floor 2 and ball y 5.5 give 3.5, so
		// tap03.
		float ballHeight = ball.transform.position.y - floorHeight;
		// Starts at the floor and no band raises it, so the sprite stands on the floor plus
		// heightOffset.
		float spriteHeight = floorHeight;
		
		if (ballHeight > 0 && ballHeight < 1.5f)
		{
			// In every band a "kick" value on the ball takes precedence over a tap, fires kick01
			// and forces full opacity.
			if( ball.kicked == "kick" )
            {
                playerAnimator.SetTrigger ("kick01");
                spriteFade = 1f;

				if(kickSFX != null) {
					AudioSource.PlayClipAtPoint( kickSFX, gameObject.transform.position );
				}
            }
            else
            {
                // Only the two lowest bands append the foot, giving trigger names such as
                // "tap01Left" or "tap01Right".
                playerAnimator.SetTrigger("tap01" + foot);

				if(kickupSFX != null) {
					AudioSource.PlayClipAtPoint( kickupSFX, gameObject.transform.position );
				}
            }
		} 
		else if (ballHeight >= 1.5f && ballHeight < 3f) 
		{
			if( ball.kicked == "kick" )
            {
                playerAnimator.SetTrigger ("kick01");
                spriteFade = 1f;

				if(kickSFX != null) {
					AudioSource.PlayClipAtPoint( kickSFX, gameObject.transform.position );
				}
            }
            else
            {
                playerAnimator.SetTrigger ("tap02" + foot);

				if(kickupSFX != null) {
					AudioSource.PlayClipAtPoint( kickupSFX, gameObject.transform.position );
				}
            }
		}
		else if (ballHeight >= 3f && ballHeight < 6f) {
			if( ball.kicked == "kick" )
            {
                playerAnimator.SetTrigger ("kick01");
                spriteFade = 1f;

				if(kickSFX != null) {
					AudioSource.PlayClipAtPoint( kickSFX, gameObject.transform.position );
				}
            }
            else
            {
                playerAnimator.SetTrigger ("tap03");

				if(kneeSFX != null) {
					AudioSource.PlayClipAtPoint( kneeSFX, gameObject.transform.position );
				}
            }
		} else if (ballHeight >= 6f && ballHeight < 9f) {
			if( ball.kicked == "kick" )
            {
                playerAnimator.SetTrigger ("kick01");
                spriteFade = 1f;

				if(kickSFX != null) {
					AudioSource.PlayClipAtPoint( kickSFX, gameObject.transform.position );
				}
            }
            else
            {
                playerAnimator.SetTrigger("tap04");

				if(kickupSFX != null) {
					AudioSource.PlayClipAtPoint( kickupSFX, gameObject.transform.position );
				}
            }
		} else if (ballHeight >= 9f && ballHeight < 15f) {
			if( ball.kicked == "kick" )
            {
                playerAnimator.SetTrigger ("kick01");
                spriteFade = 1f;

				if(kickSFX != null) {
					AudioSource.PlayClipAtPoint( kickSFX, gameObject.transform.position );
				}
            }
            else
            {	playerAnimator.SetTrigger("tap05");
                // Lifts the sprite 2.5 units above the floor for the highest tap.
                heightOffset = 2.5f;

				if(kickupSFX != null) {
					AudioSource.PlayClipAtPoint( kickupSFX, gameObject.transform.position );
				}
            }
		}

		spriteHeight = Mathf.Max(spriteHeight, floorHeight);

		// Placed one unit to the right of the ball at the ball's z, so it follows the ball
		// sideways while staying at floor level.
		Vector3 positionVector = new Vector3(ball.transform.position.x + 1f, spriteHeight + heightOffset, ball.transform.position.z);
		transform.position = positionVector;

	} //animatePlayer()
	
}//class PlayerSprite
