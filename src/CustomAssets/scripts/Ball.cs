using UnityEngine;

//Main player ball object script
public class Ball : MonoBehaviour {
	/// <summary>
	/// Seconds between downward kicks. Tap kickups never check this cooldown.
	/// </summary>
	private const float timeBufferBetweenKicks = 0.5f;
	/// <summary>
	/// Rising speed at which kickup force drops to its minimum multiplier. See the dampening in
	/// HandleInput.
	/// </summary>
	private const float kickupVelocityMax = 15f;
	private const float kickupMinMultiplier = 0.05f;

	//indicate gauge for looking at timing.
	public BallGauge ballGauge;

	//type of the last input applied to the ball ("tap" or "kick").
	public string kicked;
	
	//work out if we're in the right place to see the tight timing, so we know what region to look for.
	public float targetThreshold = 3f;
	/// <summary>
	/// Signed z distance from ball to return target, refreshed every Update before input. It is
	/// positive while the ball is beyond the target.
	/// </summary>
	private float ballTargetDelta = 0f;

	private float currentBallZ = 0f;
	public Transform returnWindowTarget;
	/// <summary>
	/// Keeps its last value (0 at first) when returnWindowTarget is unassigned.
	/// </summary>
	private float returnTargetZ = 0f;
	
	//wall SFX
	public AudioClip wallSFX;
	public AudioClip floorSFX;
	public AudioClip metalSFX;

	//has entered impact state
	private bool isBallReturning = false;
	
	//is currently grabbing the aiming return slip
	private bool isLerpingToTargetLine = true;
	
	//whether to ignore all inputs to the ball
	private bool ignoreInput = false;
	
	//max heights for input. Disabled in tutorial.
	public float maxHeightForInput = 15f;
	
	//misc thingies
	private Vector3 hitVelocity = new Vector3(0f, 0f, 0f);
	private Vector3 targetLerpVelocity = new Vector3(0f, 0f, 0f);
	private Vector3 returnVelocity = new Vector3(0f, 0f, 0f);

	// Kick intensity
	public float kickIntensityX = 20000;    // Kick power left/right
	public float kickIntensityY = 18000;    // Kick power
	public float kickUpIntensity = 8000;	// Kickup power (UP only)
	public float yForceMin = 1500;
	public float yForceMax = 8000;
	/// <summary>
	/// Kickup lift before bonus and dampening: 0.35 * 8000 = 2800.
	/// </summary>
	public float kickUpForceY = 0.35f;		// relaive up force on a kickup as a % of kickIntensity

	// Forward force of ball, multiplied by inverse distance to centre of frame.
	// This stops the ball goaling too easily.
	public float kickBaseForceZ = 9000f;	
	/// <summary>
	/// Fallback kick z force is kickBaseForceZ * (1 - tapHeight * yFactorOnZ). A press 0.2 viewport
	/// above the ball gives 9000 * 0.8 = 7200.
	/// </summary>
	public float yFactorOnZ = 1f;			// to what extent does y height factor come into power
	
	//can only miss or fail to kick once per ball impact
	private bool alreadyCollided = true;
	
	private Vector3 obKickInputDeltas = new Vector3(0f, 0f, 0f);
	
	//Effect-to-trigger when ball has to return to the checkpoint.
	//NOTE - devs should assign this in the inspector. Mechanism will never activate if value remains null.
	public GameObject hurtEffectPrefab;
	
	//does the ball have to be within the bounds of the camera
	private bool needsToBeInView = true;
	private bool penaltyOnFloorContact = true;
	
	//velocity to set on ball when return from checkpoint is started
	private Vector3 checkpointReturnVelocity = new Vector3(0f, -1f, 0f);
	
	//checkpoint position to return the ball to
	private Vector3 checkpointReturnPosition = new Vector3(0f, 0f, 0f);
	
	//need to store the list of renders for visibility toggle.
	private MeshRenderer[] meshRenderers;
	
	//whether or not to retain only ball velocity in the Y axis.
	//needed for the last step of the tutorial.
	public bool limitToYMovementForTutorial = false;
	
	//whether the ball is currently at a checkpoint.
	private bool checkpointResetCooldown = false;
	
	//length of time before the end of checkpoint return where input is disabled
	//AND
	//length of time to hold ball in place at checkpoint
	private float checkpointCooldownTime = 0f;
	/// <summary>
	/// Seconds the ball stays hidden before reappearing at the checkpoint. This runs inside the
	/// longer checkpointCooldownTime.
	/// </summary>
	private float checkpointReturnDelay = 0f;
	
	//velocity to ensure goes through no matter how little forward velocity
	private Vector3 limitedYMovementVelocity = new Vector3(0f,0f,0f);
	
	//whether to disable the ball's ability to kickupwards
	public bool disableKickForTutorial = false;

	//End-of-goal expanding prefabs
	public GameObject goalScoredIcon;
	public GameObject penaltyConcededIcon;
	public GameObject mascotKOIcon;
	public GameObject receiveMissedIcon;
	public GameObject perfectReceiveIcon;
	public GameObject carnivalTriggerIcon;
	
	//local threshold for perfect success instead of success
	private float targetPerfectThreshold = 0.8f;
	
	//state vars for the carnival mode
	private bool inCarnivalMode = false;
	/// <summary>
	/// -1 means not timing. Update only counts down while this is positive.
	/// </summary>
	private float timeLeftCarnivalMode = -1f;

	//cooldown timer
	private float timeUntilKickPossible = 0f;
	
	//whether to send the ball to the tapped location (disable for carnival tutorial) or to do a standard kick towards that direction.
	public bool kickupInTapDirection = false;
	private bool kickToTapLocation = true;
	
	//raycast ignoremask
	//objects with the ball or ignoreinput layers will NOT be hit by the raycast.
	private int raycastIgnoreMask;
	
	//whether the ball is already dead from loss of time
	private bool deadFromTimeOut = false;
	
	//Effect for falling apart from loss of time, after frame has fully cracked. (slightly use-cased)
	private GameObject fallingApartEffect = null;
	public GameObject fallingApartEffectPrefab;
	
	//have to set the effect to activate based on level session state instead of having it constantly fall apart
	//too soon if the level is long.
	private bool bVisiblyFallingApart = false;
	
	//effect triggers within five seconds of failure
	private float fFallingApartTimeThreshold = 5f;

	//variables for determining intended kick direction based on mouse selection.
	private Ray kickRay = new Ray();
	private RaycastHit kickRayHit = new RaycastHit();
	
	//intended resets the state variables of the ball on every load.
	void OnEnable(){
		// Runs again on every re-enable, while Start does not. Only these three flags reset when
		// the ball is re-enabled.
		needsToBeInView = true;
		ignoreInput = false;
		deadFromTimeOut = false;
	}
	
	//gets the ball gauge, and resets all state variables.
	//also gets the renderers for that ball and stores them so that visibility can be toggled on demand.
	void Start () {
		if (ballGauge == null){
			Debug.LogWarning("Ball has no associated BallGauge... will not show");
		}
		
		// Starting as collided means a floor hit before the first input gives no penalty.
		alreadyCollided = true;
		isBallReturning = false;
		isLerpingToTargetLine = true;
		penaltyOnFloorContact = true;
		checkpointResetCooldown = false;
		
		inCarnivalMode = false;
		timeLeftCarnivalMode = -1f;
		timeUntilKickPossible = 0f;
		
		deadFromTimeOut = false;
		bVisiblyFallingApart = false;
		
		//make sure the ball has always has an associated effect playing
		if(fallingApartEffectPrefab != null){
			// Created once, parented to the ball at zero offset, and kept inactive until the last
			// seconds of the level.
			fallingApartEffect =  Instantiate(fallingApartEffectPrefab) as GameObject;
			if(fallingApartEffect != null){
				fallingApartEffect.gameObject.transform.parent = gameObject.transform;
				fallingApartEffect.gameObject.transform.localPosition = new Vector3(0f, 0f, 0f);
				fallingApartEffect.gameObject.transform.localRotation = Quaternion.identity;
				fallingApartEffect.SetActive(false);
			}
		}
		
		if(goalScoredIcon == null){
			Debug.LogWarning("No goal-scored prefab associated with the ball");
		}
		if(penaltyConcededIcon == null){
			Debug.LogWarning("No penalty prefab associated with the ball");
		}
		if(mascotKOIcon == null){
			Debug.LogWarning("No mascot KO prefab associated with the ball");
		}
		if(receiveMissedIcon == null){
			Debug.LogWarning("No 'miss' prefab associated with the ball");
		}
		if(perfectReceiveIcon == null){
			Debug.LogWarning("No 'perfect' prefab associated with the ball");
		}
		if(carnivalTriggerIcon == null){
			Debug.LogWarning("No 'carnival triggered' prefab associated with the ball");
		}
		
		// Bits for the Ball and IgnoreInputRaycast layers, inverted so the kick raycast hits every
		// other layer. A missing layer name gives -1, which shifts to bit 31.
		raycastIgnoreMask = 1<<LayerMask.NameToLayer("Ball");
		raycastIgnoreMask += 1<<LayerMask.NameToLayer("IgnoreInputRaycast");
		raycastIgnoreMask = ~raycastIgnoreMask;
		kickToTapLocation = true;
		
		// Cached once, so children added later are not toggled by SetBallVisible.
		meshRenderers = GetComponentsInChildren<MeshRenderer>();	
	}

	// Update is called once per frame
	void Update () {
		//draw the kick ray every frame (for debug)
		Debug.DrawRay(kickRay.origin, kickRay.direction * 100.0f, new Color(1f, 0.5f, 0.5f, 1f));
		
		//raise flags when the time limit for the carnival mode elapses.
		if(timeLeftCarnivalMode > 0f){
			// Carnival time counts down before the timeout check, so it keeps running after the
			// ball is dead.
			timeLeftCarnivalMode -= Time.deltaTime;
			
			if(timeLeftCarnivalMode <= 0f){
				DisableCarnivalMode();
			}
		}

		//do not run ball controls when ball cannot be interacted with.
		if(deadFromTimeOut){
			return;
		}
		
		//check to see if we're out of time, and do an effect if so.
		if(LevelSession.GetInstance() != null){
			if(LevelSession.GetInstance().OutOfTime()){
				//remove all further movement of the ball, and switch off its visibility.
				if(rigidbody != null){
					rigidbody.velocity = Vector3.zero;
					rigidbody.isKinematic = true;
				}
				SetBallVisible(false);
				
				//instantiate the explosion effect to indicate a failure.
				if(hurtEffectPrefab != null){
					Instantiate(hurtEffectPrefab, transform.position, Quaternion.identity);
				}
				
				//class the visible falling-apart effect as finished, so that it doesn't trigger again
				//on reset.
				if(bVisiblyFallingApart && fallingApartEffect != null){
					fallingApartEffect.SetActive(false);
				}
				
				//mark that ball has timed out, so that the rest of the updates don't keep going.
				deadFromTimeOut = true;
				// Skips this frame's cooldowns and input. Later frames stop at the deadFromTimeOut
				// check.
				return;
			}else{
				//work out if we need to start the falling apart effect
				float fTimeRemaining = LevelSession.GetInstance().GetTimeLeft();
				// The effect shows in the last 5 seconds, e.g. at 4.9 s left. It hides again if
				// remaining time rises back above the threshold.
				if(fTimeRemaining <= fFallingApartTimeThreshold && !bVisiblyFallingApart && fallingApartEffect != null){
					//enable, and mark down as already visible.
					fallingApartEffect.SetActive(true);
					bVisiblyFallingApart = true;
				}
				else if (fTimeRemaining > fFallingApartTimeThreshold && bVisiblyFallingApart && fallingApartEffect != null){
					//ensure effect goes off if something changes and reenables beyond the threshholds.
					fallingApartEffect.SetActive(false);
					bVisiblyFallingApart = false;
				}
				
			}
		}

		//update the cooldown before another kick.
		if(timeUntilKickPossible > 0f){
			// May go below zero. The kick check uses <= 0.
			timeUntilKickPossible -= Time.deltaTime;
		}
		
		//update ball position and timings if the ball is in the middle of a checkpoint return.
		if(checkpointResetCooldown){
			//ball IS NOT reinstated until the timer has finished
			//and ball will be invisible during the delay
			if(checkpointReturnDelay >= 0f){
				// Starts at 1 s. Once it drops below zero the ball is placed and shown exactly
				// once, since the outer check then fails.
				checkpointReturnDelay -= Time.deltaTime;
				
				//ball becomes reinstated at the checkpoint.
				if(checkpointReturnDelay < 0f){
					transform.position = checkpointReturnPosition;
					SetBallVisible(true);
				}
			}
			
			// The whole hold is 3 s: hidden for the first 1 s, then visible but kinematic until
			// this expires.
			checkpointCooldownTime -= Time.deltaTime;
			
			//ball cooldown is finished, restore the ball to normal, and revive the ball.
			if(checkpointCooldownTime < 0f){
				checkpointResetCooldown = false;
				SetNeedsToBeInView(true);
				
				//enable physics on the ball.
				if(rigidbody != null){
					rigidbody.isKinematic = false;
					// Restarts with velocity (0,-1,0) so the ball drops from the checkpoint.
					rigidbody.velocity = checkpointReturnVelocity;
				}
			}else{
				//while the ball is on the reset cooldown, ignore everything else.
				return;
			}
		}
		
		//check to see if the ball fails to meet the kick threshold
		if(!IsInView()){
			//main menu check isn't really being used
			bool bInUIMode = false;
			if(GameSession.GetInstance() != null){
				bInUIMode = GameSession.GetInstance().IsInMenu();
			}
			
			//don't actually fail if inside a tutorial
			if(!bInUIMode && needsToBeInView && LevelSession.GetInstance() != null){
				// Repeats every frame the ball stays out of view while needsToBeInView is set.
				LevelSession.GetInstance().IncrementPenalties();
				LevelSession.GetInstance().RestartFromCheckpoint(this);
				
				//report to the tutorial if necessary
				if(TutorialManager.GetInstance() != null){
					TutorialManager.GetInstance().HandleTutorialEvent(TutorialEvents.TE_BALL_OFFSCREEN);
				}
			}
		}

		//Handle ball gauge
		//work out the distance to the target position NOW.
		currentBallZ = transform.position.z;
		// Without a target, returnTargetZ keeps its previous value.
		if(returnWindowTarget != null){
			returnTargetZ = returnWindowTarget.position.z;
		}
		
		//work out the difference of the Z positions between both.
		ballTargetDelta = (currentBallZ - returnTargetZ);

		//scene-independent tap controls
		if (Input.anyKeyDown)
		{
			//handle input separately
			HandleInput();
		}
		
		//check to ensure that the ball is moving towards the floor if not kicked.		
		if(isLerpingToTargetLine && returnWindowTarget != null)
		{
			//get original velocity.
			targetLerpVelocity = rigidbody.velocity;
			
			//ease the ball towards the intended position of the ball return.
			targetLerpVelocity.z = Mathf.Min(returnWindowTarget.position.z - transform.position.z, 1f);
			
			//actually push the buffer across. Rigidbody only (top-down), transforms will kill effect.
			if(rigidbody != null && !rigidbody.isKinematic){
				// The lerp caps z speed at 1 toward a target ahead but not toward one behind. A
				// target 4 ahead gives 1, one 4 behind gives -4.
				rigidbody.velocity = targetLerpVelocity;
			}
		}
		
		// Update ball target colour (if applicable)
		if (ballGauge)
		{
			// The gauge only shows while the ball is returning.
			ballGauge.UpdateFromBall(transform.position, ballTargetDelta, isBallReturning);
		}
	}
	
	//Limit the ball to vertical movement during the tutorial, and dampen the upward movement of a returning ball.
	void FixedUpdate(){
		//if tutorial limiting is on, completely remove x and z velocity from the ball.
		if(rigidbody != null && limitToYMovementForTutorial){
			// Runs every physics step, so the x and z parts of any kick force are discarded here.
			limitedYMovementVelocity = rigidbody.velocity;
			limitedYMovementVelocity.x = 0f;
			limitedYMovementVelocity.z = 0f;
			rigidbody.velocity = limitedYMovementVelocity;
		}
		
		//if the returning ball is still on the way up and well above the floor,
		//apply a little extra gravity, so that users can't blast along a fixed y velocity.
		if(rigidbody != null && LevelSession.GetInstance() != null){
			float floorHeight = LevelSession.GetInstance().GetFloorHeight();
			float heightOffset = (transform.position.y - floorHeight);
			if(isBallReturning){
				// The extra 150 downward force applies only while a returning ball rises more than
				// 5 units above the floor.
				if(rigidbody.velocity.y > 0f && heightOffset > 5f){
					//this will dampen everything above a known threshold.
					rigidbody.AddForce(0f,-150f,0f, ForceMode.Force);
				}
			}
		}
	}
	
	// Check if ball is within the region that the player should be attempting to hit it
	bool IsInView()
	{
		// In view means viewport x in (0,1), y in (0,1.5) and in front of the camera. Camera.main
		// must exist.
		Vector3 ballscreenpos = Camera.main.WorldToViewportPoint(transform.position);
			
		// Check that we are in view, and within the correct 'z' range
		//extends vertical search to let players kick the ball at the bottom of the frame (since the bottom circle isn't taken into account here).
		if (ballscreenpos.x < 1f && ballscreenpos.x > 0f && ballscreenpos.y < 1.5f && ballscreenpos.y > 0f && ballscreenpos.z > 0f)
		{	
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// Any key or mouse press counts, using the mouse position. A press below the ball is a kickup
	/// and above it is a kick. A press level with the ball or outside targetThreshold does nothing.
	/// </summary>
	void HandleInput()
	{
		if (ignoreInput)
			return;
			
		//remember whether the ball was returning, then clear the return state.
		bool wasBallReturning = isBallReturning;
		// Cleared before the range check, so even a missed press ends the return.
		isBallReturning = false;
		isLerpingToTargetLine = false;


		Vector3 ballscreenpos = Camera.main.WorldToViewportPoint(transform.position);
		Vector3 pos = Input.mousePosition;
		// Pixels to 0..1 viewport units, to match the ball's viewport position.
		pos.x /= Screen.width;
		pos.y /= Screen.height;
	
		obKickInputDeltas.x = (ballscreenpos.x - pos.x);
		obKickInputDeltas.y = (ballscreenpos.y - pos.y);
		obKickInputDeltas.z = 0f;

		float fKickInputDeltaX = obKickInputDeltas.x;
		
		// Set up variables used to control ball
		if (limitToYMovementForTutorial){
			fKickInputDeltaX = 0f;
		}
		
		// Positive when the press is above the ball.
		float fTapHeightAboveBall = -obKickInputDeltas.y;
		float ballTargetDistance = Mathf.Abs(returnTargetZ - currentBallZ);
		
		
		// Only kick the ball when it is closer to us than the target
		if (ballTargetDistance < targetThreshold)
		{
			float floorHeight = 0f;
			if(LevelSession.GetInstance() != null){
				floorHeight = LevelSession.GetInstance().GetFloorHeight();
			}
			// The height limit applies to kicks. A returning ball may still be kicked up from any
			// height.
			bool bCanInputKick = (transform.position.y - floorHeight < maxHeightForInput);
			
			//returning kickup control.
			if(pos.y < ballscreenpos.y && (bCanInputKick || wasBallReturning)){
				// Zeroes the sideways part of the kickup in the tutorial y-only mode.
				float fYMultiply = (limitToYMovementForTutorial ? 0f : 1f);
			
				//kickup input timings.
				float fReturningUpwardsForceBonus = 1f;
				// Receiving a ball falling faster than 1 gives 1.5x lift.
				if(wasBallReturning && rigidbody.velocity.y < -1f){
					fReturningUpwardsForceBonus = 1.5f;
				}
				// Rising at 6 gives 1 - 6/15 = 0.6. Rising at 15 or more gives the 0.05 floor. A
				// falling ball gives 1.
				float fImpactDampening = Mathf.Max((1f - Mathf.Clamp01(rigidbody.velocity.y / kickupVelocityMax)), kickupMinMultiplier);
				fReturningUpwardsForceBonus *= fImpactDampening;
				
				// With -1 the ball is pushed away from the pressed side. Sideways force is (x -
				// 0.5) * 8000, so a press at 0.75 gives magnitude 2000.
				float fXFactor = (kickupInTapDirection ? 1f : -1f);
				rigidbody.AddForce((pos.x - 0.5f) * kickUpIntensity * fYMultiply * fXFactor, kickUpForceY * kickUpIntensity * fReturningUpwardsForceBonus, 0f, ForceMode.Force);
				
				rigidbody.AddTorque(0f, 0f, 5f, ForceMode.Force); // Add same amount of spin every time

				kicked = "tap";
				
				//trigger kickup process on level campaign before we let the ball off.
				if(LevelSession.GetInstance() != null){
					LevelSession.GetInstance().IncrementKickups();
				}
				
				//the ball lerps back to the timing line after a kickup
				#region KICK_CONTROL
				isLerpingToTargetLine = true;
				if(TutorialManager.GetInstance() != null){
					TutorialManager.GetInstance().HandleTutorialEvent(TutorialEvents.TE_KICKUP);
					if(wasBallReturning){
						TutorialManager.GetInstance().HandleTutorialEvent(TutorialEvents.TE_KICK_RECEIVED);
					}
				}
		
				//spawn in a perfect kick icon if required.
				if(wasBallReturning && !alreadyCollided)
				{
					// The perfect icon shows only on the first press of a return, within 0.8 of
					// the target.
					if(ballTargetDistance < targetPerfectThreshold && perfectReceiveIcon != null){
						Instantiate(perfectReceiveIcon, transform.position, Quaternion.identity);
					}	
				}

				// Arms the floor penalty for the next floor contact.
				alreadyCollided = false;
				#endregion
			}else if (pos.y > ballscreenpos.y){
				//only kick if ball control control is eligible, and ball is within entering limits
				if(bCanInputKick && !disableKickForTutorial && timeUntilKickPossible <= 0f)
				{
					if(rigidbody && !rigidbody.isKinematic)
					{
					 	// Clears spin left by earlier kickups.
					 	rigidbody.angularVelocity = Vector3.zero;
					}
					
					//add force for the kick if required
					bool bAppliedVelocity = false;
					if(kickToTapLocation){
						kickRay = Camera.main.ViewportPointToRay(pos);
						if(Physics.Raycast(kickRay.origin, kickRay.direction, out kickRayHit, 10000f, raycastIgnoreMask)){
							//ensure we never kick somewhere that sends the ball backwards.
							if(kickRayHit.point.z > transform.position.z && !rigidbody.isKinematic)
							{
								//calculate the normalized vector of the position last tapped, and head that way.
								Vector3 kickDestination = kickRayHit.point - transform.position;
								// Fixed speed of 40 toward the hit point. Only hits ahead of the
								// ball in z are used.
								rigidbody.velocity = kickDestination.normalized * 40f;
								bAppliedVelocity = true;
							}
						}else{
							Debug.LogWarning("No raycast hit for kick, will fall back to old input");
						}
					}
					
					//fallback and non-failure case from old input method. 
					if(!bAppliedVelocity){
						// For a press 0.2 above and 0.1 right of the ball: x force 2000, y
						// clamp(3600) = 3600, z 7200.
						rigidbody.AddForce (-fKickInputDeltaX * kickIntensityX, Mathf.Clamp((fTapHeightAboveBall * kickIntensityY), yForceMin, yForceMax), (kickBaseForceZ * (1 - fTapHeightAboveBall*yFactorOnZ)), ForceMode.Force);
					}
					
					kicked = "kick";
					
					//update the timer variable for the tutorial.
					if(TutorialManager.GetInstance() != null)
					{
						TutorialManager.GetInstance().HandleTutorialEvent(TutorialEvents.TE_KICK);
					}
					
					// The cooldown is set only by downward kicks.
					timeUntilKickPossible = timeBufferBetweenKicks;
					
					//player isn't supposed to mark anything off if they make more than one kick.
					alreadyCollided = false;
				}
			}
		}
		else
		{
			 Debug.Log("Missed");
		}
	}
	
	void OnCollisionEnter(Collision other)
	{
		if(other.gameObject.tag.Equals("Wall")){
			Debug.Log("Wall hit");
			if(wallSFX != null){
				AudioSource.PlayClipAtPoint(wallSFX, gameObject.transform.position);
			}
			// A wall hit starts the return, which enables the gauge and the received event on the
			// next kickup.
			isBallReturning = true;
		}

		if(other.gameObject.tag.Equals("Metal")){
			Debug.Log("Metal hit");
			if(metalSFX != null){	
				AudioSource.PlayClipAtPoint(metalSFX, gameObject.transform.position);	
			}
		}

		if(other.gameObject.tag.Equals("Floor")){
			//remove banked kickups and let players regain, turn off banking until next return.
			if(LevelSession.GetInstance() != null){
				LevelSession.GetInstance().RevertKickupsToBanked();
			}
		
			//play floor sfx
			if(floorSFX != null){
				AudioSource.PlayClipAtPoint(floorSFX, gameObject.transform.position);
			}
			
			// Only the first floor contact after an input counts. Later bounces are ignored until
			// the next input.
			if(alreadyCollided == false){
				//apply penalty if ball falls to the floor
				//NOTE - many of these should be abstracted to a level session script. the level session script should block out
				//       region for transitions anyway and ball should use interface acccess.
				if(penaltyOnFloorContact && !IsInCarnivalMode()){
					if(LevelSession.GetInstance() != null){
						LevelSession.GetInstance().IncrementPenalties();
						// Each drop also costs one second of level time.
						LevelSession.GetInstance().AddBonusTime(-1f);
						PenaltyConcededFromImpact();
					}
					if(TutorialManager.GetInstance() != null){
						TutorialManager.GetInstance().HandleTutorialEvent(TutorialEvents.TE_BALLDROPPED);
					}
				}
				alreadyCollided = true;
			}
		}

	}
	
	//can be called by anything that wants to return the ball if it isn't already returning the ball.
	public void ReturnBall(){
		// Halves the speed and reverses z, e.g. (4,6,20) becomes (2,3,-10). Requires a rigidbody.
		hitVelocity = rigidbody.velocity;
		returnVelocity = new Vector3(hitVelocity.x / 2f, hitVelocity.y / 2f, -hitVelocity.z / 2f);
		rigidbody.velocity = returnVelocity;
		rigidbody.AddRelativeTorque(100f, 0f, 0f);
		isBallReturning = true;
	}
	
	public void SetNeedsToBeInView(bool bNeedsToBeInView){
		needsToBeInView = bNeedsToBeInView;
	}
	
	public void SetPenaltyOnFloorContact(bool bPenaltyOnFloorContact){
		penaltyOnFloorContact = bPenaltyOnFloorContact;
	}
	
	public bool ShouldIgnoreInput(){
		return ignoreInput;
	}
	
	public void SetIgnoreInput(bool bIgnoreInput){
		ignoreInput = bIgnoreInput;
	}
	
	//moves ball to the target check.
	public void ResetToCheckpointPosition(Vector3 position){
		//stop ball from walking around for the checkpoint duration.
		SetNeedsToBeInView(false);
		
		//store the checkpoint return position;
		checkpointReturnPosition = position;
		
		//since the ball is hidden, there's no need to warp it first.
		checkpointReturnDelay = 1f;
		
		//ensure ball doesn't physically move (because it isn't really needed anymore)
		if(rigidbody != null){
			// Kinematic so physics cannot move the ball during the hold.
			rigidbody.velocity = Vector3.zero;
			rigidbody.isKinematic = true;
		}
		
		//nomore ball input until the ball has gone back down again.
		checkpointResetCooldown = true;
		
		//3s cooldown on checkpoints
		checkpointCooldownTime = 3f;
		
		//mini-hack to stop ball input from doing something dumb during the checkpoint return ball buffer.
		alreadyCollided = true;
		// Stops the gauge and the z lerp until the next input.
		isBallReturning = false;
		isLerpingToTargetLine = false;
		
		//trigger the hurt effect.
		if(hurtEffectPrefab != null){
			//immediate hiding because no need for the ball to bounce off the ground. The instantiated effect covers it.
			SetBallVisible(false);
			// Without hurtEffectPrefab the ball stays visible where it was for 1 s, then jumps to
			// the checkpoint.
			Instantiate(hurtEffectPrefab, transform.position, Quaternion.identity);
		}
	}
	
	//sets the visibility of the ball or any child objects to the given paramter.
	private void SetBallVisible(bool bVisible){
		if(meshRenderers != null){
			for(int i = 0; i < meshRenderers.Length; ++i){
				MeshRenderer render = meshRenderers[i];
				if(render != null && render.enabled != bVisible){
					render.enabled = bVisible;
				}
			}
		}
	}
	
	public void GoalScoredFromImpact(){
		//play universal goal scored SFX if relevant icon is set.
		if(goalScoredIcon != null){
			Instantiate(goalScoredIcon, transform.position, Quaternion.identity);
		}
	}
	
	public void PenaltyConcededFromImpact(){
		//play universal goal scored SFX if relevant icon is set.
		if(penaltyConcededIcon != null){
			Instantiate(penaltyConcededIcon, transform.position, Quaternion.identity);
		}
	}

	//NOTE - probably don't have to do this and could just piggyback on playconcededfromimpact().
	public void HeadshotKOScoredFromImpact(){
		//play universal headshot KO 
		if(mascotKOIcon != null){
			Instantiate(mascotKOIcon, transform.position, Quaternion.identity);
		}
	}
	
	//Triggers/untriggers carnival mode powerup state effect
	public void TriggerCarnivalMode(float fCarnivalLength){
		inCarnivalMode = true;
		
		// A length of zero or less never counts down, so carnival mode stays on.
		timeLeftCarnivalMode = fCarnivalLength;
		
		if(GetComponent<TrailRenderer>() != null){
			GetComponent<TrailRenderer>().enabled = true;
			GetComponent<TrailRenderer>().time = 0.7f;
		}
		
		if(carnivalTriggerIcon != null){
			Instantiate(carnivalTriggerIcon, transform.position, Quaternion.identity);
		}
		
		if(LevelSession.GetInstance() != null && !LevelSession.GetInstance().IsLevelComplete()){
			// Pauses the level clock for the carnival duration unless the level is complete.
			LevelSession.GetInstance().SetCountingDown(false);
		}
	}
	private void DisableCarnivalMode()
	{
		inCarnivalMode = false;
		timeLeftCarnivalMode = -1f;
		
		if(GetComponent<TrailRenderer>() != null){
			GetComponent<TrailRenderer>().enabled = false;
			GetComponent<TrailRenderer>().time = 0f;
		}
		
		//don't want to be repausing the clock if the level is actually done.
		if(LevelSession.GetInstance() != null && !LevelSession.GetInstance().IsLevelComplete()){
			LevelSession.GetInstance().SetCountingDown(true);
		}
	}
	
	public bool IsInCarnivalMode()
	{
		return inCarnivalMode;
	}
	
	/// <summary>
	/// Uses z values cached in the last Update.
	/// </summary>
	public bool IsWithinReceiveRange(){
		float ballTargetDistance = Mathf.Abs(returnTargetZ - currentBallZ);
		return (ballTargetDistance < targetThreshold ? true : false);
	}
}
