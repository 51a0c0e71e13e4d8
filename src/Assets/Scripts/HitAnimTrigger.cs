/*
 * Fires an Animator trigger the first time a Ball enters this object and passes the same trigger
 * name to linked HitAnimTrigger objects, so a chain of props animates together. Objects reached
 * that way also score any GoalOnHit components on themselves. Each object animates at most once,
 * which keeps chains that link back on themselves from looping.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class HitAnimTrigger : MonoBehaviour
{
    private Animator hitAnim;

    public HitAnimTrigger[] externalTriggers;
    
    /// <summary>
    /// Name of the Animator trigger parameter to set. Linked objects receive the name from the
    /// first object in the chain, not their own.
    /// </summary>
    public string triggerString = "hit";

    private bool alreadyTriggered;

    // Use this for initialization
    void Start()
    {
        hitAnim = GetComponent<Animator>();
        if (hitAnim == null)
        {
            Debug.LogError("HitAnimTrigger has no Animator component. Will do nothing.");
        }

        alreadyTriggered = false;
    }

    void OnTriggerEnter(Collider other)
    {
        if (alreadyTriggered)
        {
            return;
        }

        if (other.GetComponent<Ball>() == null)
        {
            return;
        }

        alreadyTriggered = true;
        Trigger(triggerString);
    }

    void Trigger(string TriggerString)
    {
        if (hitAnim)
        {
            hitAnim.SetTrigger(TriggerString);
        }

        if (externalTriggers != null)
        {
            for (int i = 0; i < externalTriggers.Length; ++i)
            {
                HitAnimTrigger hatObject = externalTriggers[i];

                if (hatObject != null)
                {
                    hatObject.ManuallyTrigger(TriggerString);
                }
            }
        }
    }

    /// <summary>
    /// Marks this object done before passing the trigger on, so a link cycle reaches each object
    /// once. Goals are awarded only here, on manually triggered objects, and not on the object the
    /// ball touched.
    /// </summary>
    public void ManuallyTrigger(string TriggerString)
    {
        if (alreadyTriggered)
        {
            return;
        }

        alreadyTriggered = true;
        Trigger(TriggerString);

        GoalOnHit[] goalHits = GetComponents<GoalOnHit>();
        if(goalHits != null )
        {
            for(int i=0; i<goalHits.Length; ++i)
            {
                GoalOnHit goh = goalHits[i];
                if(goh != null)
                {
                    goh.ManuallyTrigger();
                }
            }
        }
    }
}
