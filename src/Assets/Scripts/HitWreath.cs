/*
 * On the first Ball entry, scores a goal with 3 s of bonus time and banked kick-ups, then
 * activates up to two linked objects as the wreath effect.
 */
using UnityEngine;

public class HitWreath : MonoBehaviour {

    public GameObject target;
    public GameObject target2;

    bool alreadyTriggered;

    // Use this for initialization
    void Start ()
    {
        alreadyTriggered = false;
    }

    void OnTriggerEnter( Collider other )
    {
        if( alreadyTriggered )
        {
            return;
        }

        if( other.GetComponent<Ball>() == null)
        {
            return;
        }

        if( LevelSession.GetInstance() != null )
        {
            LevelSession.GetInstance().AddBonusTime(3.0f);
            LevelSession.GetInstance().IncrementGoals();
            LevelSession.GetInstance().BankKickups();
            other.GetComponent<Ball>().GoalScoredFromImpact();
        }

        TriggerWreathEffects();

        // Latched after the effects run, so they fire once; the effects fire even when no
        // LevelSession exists.
        alreadyTriggered = true;
    }

    void TriggerWreathEffects()
    {
        if( target != null )
        {
            target.SetActive(true);
        }
        if( target2 != null )
        {
            target2.SetActive(true);
        }
    }
}
