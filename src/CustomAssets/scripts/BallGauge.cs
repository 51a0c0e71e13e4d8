using UnityEngine;

//Obtain colour based on result buffer
//Colouring logic separated out so that color handling can have reuse like materials in the future.
public class BallGauge : MonoBehaviour {
	//sets the colour toggle sprite
	SpriteRenderer spriteRender;
	
	//which side of the ball to test target profile on.
	//some weirdness about ball orientation.
	public bool useLeftSide = false;
	
	private Vector3 ballGaugePos = new Vector3(0f,0f,0f);
	private Vector4 colorA = new Vector4(1.0f, 1.0f, 1.0f, 0f);
	private Vector4 colorB = new Vector4(1.0f, 1.0f, 1.0f, 1f);
	
	//Y side threshold for lerping to the new colors
	public float ballTargetLerpRange = 10.0f;
	
	//get sprite reference and lerp range informaiton.
	void Start(){ 
        spriteRender = GetComponent<SpriteRenderer>();
		// Guards the division in UpdateFromBall. Near-zero ranges become 1.
		if(System.Math.Abs(ballTargetLerpRange) < 0.01f){
			ballTargetLerpRange = 1f;
		}

		if (spriteRender == null){
			Debug.LogWarning("No SpriteRenderer found on SpriteColourFromCountry object. Will do nothing!");
			return;
		}
	}	
	
	//updates indicator based on current ball position, target delta against the ball return target, and whether the ball is returning or not 
	public void UpdateFromBall(Vector3 ballPosition, float fBallTargetDelta, bool bGaugeEnabled){
		if (spriteRender == null){
			return;
		}

		//get side relative to the ball we're supposed to be using
		//the two sides return the target delta value, but in inverted on only one side.
		if(useLeftSide){
			// Sits half the target delta to one side of the ball.
			ballGaugePos.x = ballPosition.x - (fBallTargetDelta / 2f);
		}else{
			ballGaugePos.x = ballPosition.x + (fBallTargetDelta / 2f);
		}
        
		//turn invisible if we're still lerping
        renderer.enabled = bGaugeEnabled;
		ballGaugePos.y = ballPosition.y;
		ballGaugePos.z = ballPosition.z;
        transform.position = ballGaugePos;
		
		//colour beam
		spriteRender.color = Color.Lerp(colorB, colorA, Mathf.Clamp01(fBallTargetDelta/ballTargetLerpRange));
	}
}
