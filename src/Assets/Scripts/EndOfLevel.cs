/*
 * When the ball first enters this trigger, the level is wound down in a fixed order. The ball is
 * freed from its view, floor-penalty and input rules, and the gameplay and tutorial cameras are
 * pointed at a new target. The LevelSession countdown is then stopped and the level marked
 * complete, after which the end UI and stats panel are shown. For tournament levels the score is
 * saved and GameSession is asked to advance the tournament. Each collaborator is null-checked, so
 * a missing reference only skips its own step.
 */
using UnityEngine;

public class EndOfLevel : MonoBehaviour
{
    public CamCtrl camera;
    public Tutorial_CamCtrl tutorialCam;
    public Transform newCameraTarget;

    public Ball ball;

    public GameObject uiHierarchy;

    /// <summary>
    /// Latches after the first Ball contact, so the end sequence runs once even if the ball leaves
    /// and enters again.
    /// </summary>
    private bool alreadyCollided;

    public bool completingTournamentLevel;
    public int tournamentLevelNumber;

    public EndOfLevelStatsDisplay endStatsDisplay;

    // Use this for initialization
    void Start ()
    {
        alreadyCollided = false;
    }
	
	/// <summary>
	/// Public so it can also be run without a collision; in that case ball is whatever was assigned
	/// in the inspector, possibly null.
	/// </summary>
	public void DoEndOfLevel()
    {
        if( ball != null )
        {
            ball.SetNeedsToBeInView(false);
            ball.SetPenaltyOnFloorContact(false);
            ball.SetIgnoreInput(true);
        }

        if( camera != null && newCameraTarget != null )
        {
            camera.target = newCameraTarget;
        }

        if( tutorialCam != null && newCameraTarget != null )
        {
            tutorialCam.target = newCameraTarget;
        }

        if( LevelSession.GetInstance() != null )
        {
            LevelSession.GetInstance().SetCountingDown(false);
            LevelSession.GetInstance().MarkLevelComplete();
        }

        if( uiHierarchy != null )
        {
            uiHierarchy.SetActive(true);
        }

        if( endStatsDisplay != null )
        {
            int theScore = 0;
            int theMultiplier = 0;
            float timeRemaining = 0.0f;
            int previousScore = 0;
            if(LevelSession.GetInstance())
            {
                LevelSession.GetInstance().GetLevelStatsInformation(out theScore, out theMultiplier, out timeRemaining);
            }

            // The previous best is read here, before the tournament block below stores this run's
            // score, so the display compares against the old record. Level numbers are one-based
            // and the save slot is the number minus one, e.g. level 3 reads slot 2.
            if( SaveGameSystem.GetInstance() != null)
            {
                SaveGameSystem.GetInstance().GetLevelRecordInformation(tournamentLevelNumber-1, out previousScore);
            }

            endStatsDisplay.gameObject.SetActive(true);
            endStatsDisplay.TriggerStatsDisplay(theScore, previousScore, theMultiplier, timeRemaining);
        }

        // Stats are fetched again because this block can run without a stats display. Only levels
        // numbered above zero are saved and advanced.
        if( completingTournamentLevel && GameSession.GetInstance() != null && tournamentLevelNumber > 0 && LevelSession.GetInstance() != null )
        {
            int theScore = 0;
            int theMultiplier = 0;
            float timeRemaining = 0.0f;

            LevelSession.GetInstance().GetLevelStatsInformation(out theScore, out theMultiplier, out timeRemaining);

            if( SaveGameSystem.GetInstance() != null )
            {
                SaveGameSystem.GetInstance().SetEndOfLevelInformation( tournamentLevelNumber-1, theScore);
            }

            GameSession.GetInstance().ProgressToNextRound();
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if( alreadyCollided )
        {
            return;
        }

        if( other.GetComponent<Ball>() == null)
        {
            return;
        }
        // The entering Ball replaces any inspector-assigned ball, so the ball that finished is the
        // one that gets frozen.
        ball = other.GetComponent<Ball>();

        alreadyCollided = true;
        DoEndOfLevel();
    }
}
