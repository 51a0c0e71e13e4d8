/*
 * Awards a goal once, whether the Ball passes through this object's trigger, hits its collider, or
 * ManuallyTrigger is called. The award is 3 s of bonus time, banked kick-ups and a goal on the
 * shared LevelSession. All three paths share the alreadyHit flag, so whichever fires first is the
 * only one that scores.
 */
using UnityEngine;

public class GoalOnHit : MonoBehaviour
{
    private bool alreadyHit;

    // Use this for initialization
    void Start()
    {
        alreadyHit = false;
    }

    void OnTriggerEnter(Collider other)
    {
        if (alreadyHit)
        {
            return;
        }

        if (other.GetComponent<Ball>() == null)
        {
            return;
        }

        // Latched before scoring, so the award happens at most once, even when no LevelSession
        // exists.
        alreadyHit = true;

        if (LevelSession.GetInstance() != null)
        {
            LevelSession.GetInstance().AddBonusTime(3.0f);
            LevelSession.GetInstance().BankKickups();
            LevelSession.GetInstance().IncrementGoals();
            other.GetComponent<Ball>().GoalScoredFromImpact();
        }
    }

    /// <summary>
    /// Gives the same award as the trigger path, but for solid colliders; here the ball is reached
    /// through Collision.gameObject.
    /// </summary>
    void OnCollisionEnter(Collision other)
    {
        if (alreadyHit)
        {
            return;
        }

        if (other.gameObject.GetComponent<Ball>() == null)
        {
            return;
        }

        alreadyHit = true;

        if (LevelSession.GetInstance() != null)
        {
            LevelSession.GetInstance().AddBonusTime(3.0f);
            LevelSession.GetInstance().BankKickups();
            LevelSession.GetInstance().IncrementGoals();
            other.gameObject.GetComponent<Ball>().GoalScoredFromImpact();
        }
    }

    /// <summary>
    /// Called by HitAnimTrigger. No Ball is involved, so only the session is updated and no ball
    /// reaction plays.
    /// </summary>
    public void ManuallyTrigger()
    {
        if (alreadyHit)
        {
            return;
        }

        alreadyHit = true;

        if (LevelSession.GetInstance() != null)
        {
            LevelSession.GetInstance().AddBonusTime(3.0f);
            LevelSession.GetInstance().BankKickups();
            LevelSession.GetInstance().IncrementGoals();
        }
    }
}
