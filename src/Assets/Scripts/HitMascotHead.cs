/*
 * On the first solid collision with a Ball, ragdolls the linked mascot and scores a headshot: 3 s
 * of bonus time, banked kick-ups, a goal, and the Ball's headshot reaction in place of the normal
 * goal reaction.
 */
using UnityEngine;

public class HitMascotHead : MonoBehaviour {

    public TriggerRagdoll mascotHierarchy;

    bool alreadyCollided;

	// Use this for initialization
	void Start ()
    {
        alreadyCollided = false;
	}

    void OnCollisionEnter( Collision other )
    {
        if (alreadyCollided)
        {
            return;
        }

        if (other.gameObject.GetComponent<Ball>() == null)
        {
            return;
        }

        Debug.Log("*** HEADSHOT ***");

        alreadyCollided = true;

        // The ragdoll is triggered even when no LevelSession is present; only the scoring depends
        // on it.
        mascotHierarchy.triggerRagdoll();

        if (LevelSession.GetInstance() != null)
        {
            LevelSession.GetInstance().AddBonusTime(3.0f);
            LevelSession.GetInstance().BankKickups();
            LevelSession.GetInstance().IncrementGoals();
            other.gameObject.GetComponent<Ball>().HeadshotKOScoredFromImpact();
        }
    }
}
