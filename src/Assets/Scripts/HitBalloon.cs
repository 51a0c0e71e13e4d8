/*
 * Runs a balloon's cloth simulation only for its first half second, and again after a Ball hits
 * it. On the first hit the cloth is re-enabled and pushed by addForce as external acceleration. A
 * goal with 3 s of bonus time is then scored on LevelSession, and the balloon is destroyed
 * secondsUntilDestroyAfterHit seconds later.
 */
using UnityEngine;

[RequireComponent(typeof(Cloth))]
[RequireComponent(typeof(InteractiveCloth))]
public class HitBalloon : MonoBehaviour
{
    private bool alreadyCollided;

    private float aliveTime;

    public Vector3 addForce = new Vector3(0.0f, 0.0f, 0.0f);
    public float secondsUntilDestroyAfterHit = 4.0f;

    private InteractiveCloth myInteractiveCloth;
    private Cloth myCloth;

    // Use this for initialization
    void Start()
    {
        myInteractiveCloth = GetComponent<InteractiveCloth>();
        if(myInteractiveCloth == null )
        {
            Debug.LogError("No InteractiveCloth on HitBalloon object");
        }
        else
        {
            myInteractiveCloth.enabled = true;
        }
        
        myCloth = GetComponent<Cloth>();
        if(myCloth==null )
        {
            Debug.LogError("No Cloth on HitBalloon object");
        }
        else
        {
            myCloth.enabled = true;
        }

        aliveTime = 0.0f;
    }

    void Update()
    {
        // Fires on the frame the timer crosses 0.5 s, e.g. at 0.48 s with a 0.04 s frame. The
        // timer is advanced here too, so neither branch runs again and the cloth stays off until a
        // hit.
        if( aliveTime < 0.5f && (aliveTime+Time.deltaTime) > 0.5f)
        {
            if( myInteractiveCloth )
            {
                myInteractiveCloth.enabled = false;
            }
            if( myCloth )
            {
                myCloth.enabled = false;
            }

            Debug.Log("Cloth disabled");

            aliveTime += Time.deltaTime;
        }
        else if(aliveTime < 0.5f)
        {
            aliveTime += Time.deltaTime;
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

        // Set before the side effects, so the balloon reacts to only one Ball contact for the rest
        // of its life.
        alreadyCollided = true;

        if( myInteractiveCloth )
        {
            myInteractiveCloth.enabled = true;
        }
        if( myCloth )
        {
            myCloth.enabled = true;

            myCloth.externalAcceleration = addForce;
        }

        if (LevelSession.GetInstance() != null)
        {
            LevelSession.GetInstance().AddBonusTime(3.0f);
            LevelSession.GetInstance().BankKickups();
            LevelSession.GetInstance().IncrementGoals();
            other.GetComponent<Ball>().GoalScoredFromImpact();
        }

        // The delayed destroy lets the cloth motion play out before the object disappears.
        Destroy( gameObject, secondsUntilDestroyAfterHit );
    }
}
