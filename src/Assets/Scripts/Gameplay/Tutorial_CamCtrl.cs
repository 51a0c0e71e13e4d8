/*
 * Drives a camera through three states: held at startPosition while the ball is frozen, gliding to
 * playPosition once TutorialAcknowledged is called, then following the ball with damping. The ball
 * is frozen and the tutorial state entered only when startPosition, playPosition and a Ball on
 * target all exist; otherwise the camera starts in plain follow mode.
 */
using UnityEngine;

public class Tutorial_CamCtrl : MonoBehaviour 
{
	public Transform target;
	public Transform startPosition;
	public Transform playPosition;
	
	public float dampTime = 0.3f;
	public float yOffset = 2;
	public float yMultiply = 0.5f;
	/// <summary>
	/// SmoothDamp velocity, shared by the glide and the follow, so the follow picks up the glide's
	/// speed.
	/// </summary>
	private Vector3 velocity = Vector3.zero;
	
	private enum TutCamState
	{
		TCS_TUTORIAL,
		TCS_TRANSITION,
		TCS_GAMEPLAY
	}
	
	TutCamState currentCamState;
	Vector3 vectorToPlayPosition = new Vector3(10, 10, 10);
	Vector3 activateBallVelocity = new Vector3(0, -1, 0);

	// Use this for initialization
	void Start () 
	{
		currentCamState = TutCamState.TCS_GAMEPLAY;
		
		Ball ball = target == null ? null : target.GetComponent<Ball> ();
		if (startPosition != null && playPosition != null && ball != null)
		{
			ball.SetIgnoreInput (true);
			ball.SetNeedsToBeInView (false);
			if (ball.rigidbody != null)
			{
				ball.rigidbody.isKinematic = true;
			}
			transform.position = startPosition.position;
			currentCamState = TutCamState.TCS_TUTORIAL;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(currentCamState == TutCamState.TCS_TRANSITION)
		{
			transform.position = Vector3.SmoothDamp(transform.position, playPosition.position, ref velocity, 1.0f);
			vectorToPlayPosition = playPosition.position - transform.position;
			// Within one unit of playPosition the glide ends, and the ball is released with a
			// small downward velocity so it falls into play.
			if(vectorToPlayPosition.magnitude < 1.0f)
			{
				currentCamState = TutCamState.TCS_GAMEPLAY;
				
				Ball ball = target == null ? null : target.GetComponent<Ball> ();
				if (ball != null)
				{
					ball.SetIgnoreInput (false);
					ball.SetNeedsToBeInView (true);
					if (ball.rigidbody != null)
					{
						ball.rigidbody.isKinematic = false;
						ball.rigidbody.velocity = activateBallVelocity;
					}
				}
			}
		}
		else if (currentCamState == TutCamState.TCS_GAMEPLAY && target)
		{
		
	        Vector3 point = camera.WorldToViewportPoint(target.position);
	        // Offset that would put the target at the screen centre at its current depth.
	        Vector3 delta = target.transform.position - camera.ViewportToWorldPoint(new Vector3(0.5f, 0.5f , point.z));
			
			Vector3 destination = transform.position + delta;
			float floorHeight = 0;
			if(LevelSession.GetInstance() != null)
			{
				floorHeight = LevelSession.GetInstance().GetFloorHeight();
			}
			// Height above the floor is scaled, then raised by yOffset: floor 1, yOffset 2,
			// yMultiply 0.5 and destination 9 give 1 + 2 + 4 = 7.
			destination.y = floorHeight + yOffset + (destination.y - floorHeight) * yMultiply;
			
			
			transform.position = Vector3.SmoothDamp(transform.position, destination, ref velocity, dampTime);
		}
	}
	
	public void TutorialAcknowledged()
	{
		if(currentCamState == TutCamState.TCS_TUTORIAL)
		{
			currentCamState = TutCamState.TCS_TRANSITION;
		}
		else
		{
			Debug.LogWarning("TutorialAcknowledged called when not in tutorial state. Should not be able to happen. Bad setup?");
		}
	}
}
