/*
 * Makes a prop react to the Ball and to carnival mode through the 2D rigidbodies found on target.
 * A first Ball contact freezes those bodies as kinematic, plays the Animator's hit trigger and
 * scores a goal with 3 s of bonus time. TriggerCarnivalMode instead hands the bodies back to
 * physics and launches each with carnivalVelocity.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class HitCarnivalElement : MonoBehaviour 
{
    private Animator hitAnim;

    /// <summary>
    /// Starts empty, so KnockOut and TriggerCarnivalMode loop zero times when no target is set.
    /// </summary>
    private Rigidbody2D[] boneRig = new Rigidbody2D[0];
    private Component[] colliders;

    public Rigidbody2D target;

    bool alreadyCollided;
    
    public Vector3 carnivalVelocity = new Vector3( 0, 10.0f, 0);

    void OnEnable()
    {
        if( target != null )
        {
            // Collected on enable; only Rigidbody2D components on target itself are included, not
            // those on its children.
            boneRig = target.GetComponents<Rigidbody2D>();
        }
    }

	// Use this for initialization
	void Start ()
    {
        hitAnim = GetComponent<Animator>();
        if (!hitAnim)
        {
            Debug.LogError("No Animator component found on TriggerRagdoll object");
        }

        alreadyCollided = false;
    }

    void KnockOut()
    {
        for(int i=0; i<boneRig.Length; ++i)
        {
            Rigidbody2D tempRig = boneRig[i];
            if(tempRig != null)
            {
                tempRig.isKinematic = true;
            }
        }
    }

    void OnTriggerEnter( Collider other )
    {
        if( alreadyCollided )
        {
            return;
        }

        if( other.GetComponent<Ball>() == null)
        {
            return;
        }

        // Without an Animator the bodies are left untouched, but the goal below still counts.
        if (hitAnim)
        {
            KnockOut();
            hitAnim.SetTrigger("hit");
        }
        
        alreadyCollided = true;

        if (LevelSession.GetInstance() != null)
        {
            LevelSession.GetInstance().AddBonusTime(3.0f);
            LevelSession.GetInstance().BankKickups();
            LevelSession.GetInstance().IncrementGoals();
            other.GetComponent<Ball>().GoalScoredFromImpact();
        }
    }

    public void TriggerCarnivalMode()
    {
        for (int i = 0; i < boneRig.Length; ++i)
        {
            Rigidbody2D tempRig = boneRig[i];
            if (tempRig != null)
            {
                tempRig.isKinematic = false;
                // carnivalVelocity is a Vector3, but only its x and y reach the 2D body, e.g. the
                // default (0, 10, 0) launches the body straight up.
                tempRig.velocity = carnivalVelocity;
            }
        }
    }
}
