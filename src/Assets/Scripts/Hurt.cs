/*
 * Penalises the Ball on every solid contact, unlike the one-shot hit scripts: a penalty is
 * counted, the Ball reacts, and LevelSession sends it back to the last checkpoint. hurtPlayer
 * switches the hazard off entirely, and hurtInCarnivalMode decides whether it stays active while
 * the Ball is in carnival mode. No penalty is given once the level is complete.
 */
using UnityEngine;

public class Hurt : MonoBehaviour {
    
    public bool hurtInCarnivalMode;
    public bool hurtPlayer = true;

    void OnCollisionEnter(Collision other )
    {
        if (!hurtPlayer)
        {
            return;
        }

        if (other.gameObject.GetComponent<Ball>() == null)
        {
            return;
        }

        if( other.gameObject.GetComponent<Ball>().IsInCarnivalMode() && !hurtInCarnivalMode )
        {
            return;
        }

        // Checking IsLevelComplete keeps hazards from costing penalties after the end trigger has
        // fired.
        if (LevelSession.GetInstance() != null && !LevelSession.GetInstance().IsLevelComplete())
        {
            Debug.Log("Hurt");
            LevelSession.GetInstance().IncrementPenalties();
            other.gameObject.GetComponent<Ball>().PenaltyConcededFromImpact();
            LevelSession.GetInstance().RestartFromCheckpoint(other.gameObject.GetComponent<Ball>());
        }
    }
}
