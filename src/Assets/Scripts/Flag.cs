/*
 * Scores the first Ball contact with this flag against the shared LevelSession. A normal flag
 * awards 3 s of bonus time and a goal and banks kick-ups, while a penalty flag records a penalty
 * instead. In both cases the Ball is told which outcome occurred.
 */
using UnityEngine;

public class Flag : MonoBehaviour {

    private bool alreadyCollided;

    public bool penaltyForHitting;

	// Use this for initialization
	void Start () {
        alreadyCollided = false;
	}
	
	void OnTriggerEnter( Collider other )
    {
        if( alreadyCollided )
        {
            return;
        }

        if( other.GetComponent<Ball>() == null )
        {
            return;
        }

        if( !penaltyForHitting )
        {
            if (LevelSession.GetInstance() != null)
            {
                LevelSession.GetInstance().AddBonusTime(3.0f);
                LevelSession.GetInstance().IncrementGoals();
                LevelSession.GetInstance().BankKickups();
                other.GetComponent<Ball>().GoalScoredFromImpact();
            }
        }
        else
        {
            if( LevelSession.GetInstance() != null )
            {
                LevelSession.GetInstance().IncrementPenalties();
                other.GetComponent<Ball>().PenaltyConcededFromImpact();
            }
        }
        // Set even when no LevelSession exists, so the flag is spent after one Ball contact
        // regardless.
        alreadyCollided = true;
    }
}
