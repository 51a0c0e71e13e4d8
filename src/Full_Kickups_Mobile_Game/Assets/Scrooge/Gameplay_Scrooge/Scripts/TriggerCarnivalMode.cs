/*
 * A ball entering this 3D trigger starts a 0.2 second delay, after which StartCarnival activates
 * every non-null carnival target and the two optional objects, passes the carnival length to the
 * triggering ball and starts the carnival countdown. When that countdown runs out, the colliders
 * of the child Rigidbody2D components are disabled. Negative timer values mean idle.
 */
using UnityEngine;

public class TriggerCarnivalMode : MonoBehaviour 
{
    public HitCarnivalElement[] carnivalTargets; // 8 in total
	private Rigidbody2D[] childrenRB;
	
    public GameObject target;
    public GameObject target2;

    private bool alreadyTriggered;
    private Ball triggeringBall;

    /// <summary>
    /// Update only counts down positive values, so each timer acts once after being set and then
    /// stays at or below zero.
    /// </summary>
    private float fTimeUntilCarnival = -1;
    private float fCarnivalLength = 14.0f;
    private float fCarnivalModeRemaining = -1.0f;

    void Start()
    {
        alreadyTriggered = false;
        fTimeUntilCarnival = -1.0f;
        fCarnivalModeRemaining = -1.0f;
		
		// Collected once here, so children added after Start are not switched off when carnival
		// ends.
		childrenRB = GetComponentsInChildren<Rigidbody2D>();
    }
    void Update()
    {
        // Update the timers as necessary and act on expired timers
        if(fTimeUntilCarnival > 0)
        {
            fTimeUntilCarnival -= Time.deltaTime;
            if(fTimeUntilCarnival <= 0.0f)
            {
                StartCarnival();
            }
        }
        
        if(fCarnivalModeRemaining > 0)
        {
            fCarnivalModeRemaining -= Time.deltaTime;
            if(fCarnivalModeRemaining <= 0.0f)
            {
				// Nothing in this class resets alreadyTriggered, so carnival starts at most once
				// per component.
				for(int i = 0; i != childrenRB.Length; i++)
				{
					Rigidbody2D childRB = childrenRB[i];
					if(childRB != null)
					{
						childRB.collider2D.enabled = false;
					}
				}
            }
        }
    }

    void OnTriggerEnter(Collider other) 
    {         
        if(alreadyTriggered)
            return;
        
        Ball ball = other.GetComponent<Ball>();
        if(ball == null)
            return;
        
        triggeringBall = other.GetComponent<Ball>();
        
        alreadyTriggered = true;
        
        fTimeUntilCarnival = 0.2f; // slow down the fall a bit so you can see it happen
    }

    // Set the lights to be valid
    private void StartCarnival()
    {
        for(int i = 0; i < carnivalTargets.Length; i++)
        {
            HitCarnivalElement hce = carnivalTargets[i];
            if(hce != null)
            {
                hce.gameObject.SetActive(true);
                hce.TriggerCarnivalMode();
            }
        }
      
        if(target != null)
        {
            target.SetActive(true);
        }
        
        if(target2 != null)
        {
            target2.SetActive(true);
        }
      
        if(triggeringBall != null)
        {
            triggeringBall.TriggerCarnivalMode(fCarnivalLength);
        }
      
        // Uses the same 14 seconds passed to the ball, so both end together.
        fCarnivalModeRemaining = fCarnivalLength;
    }
}
