/*
 * Shows end-of-level results once TriggerStatsDisplay is called. The labels for goals, time left,
 * best score and the new-record banner are filled at once. Update then counts the score label up
 * from 0 to the final score, waiting delayOnScoreUpdate seconds and then taking scoreUpdateTime
 * seconds to finish.
 */
using UnityEngine;

public class EndOfLevelStatsDisplay : MonoBehaviour
{
    public TextMesh scoreLabel;
    public TextMesh multiplierLabel;
    public TextMesh premultipliedScoreLabel;
    public TextMesh bestScoreLabel;
    public TextMesh newHighScoreLabel;

    public Animation[] animsToTrigger;

    public float scoreUpdateTime = 3.0f;
    public float delayOnScoreUpdate = 3.0f;

    private bool bDisplayActive;
    private float fActiveTime;
    private int iCurrentScore;
    private int iPreviousBestScore;
    private int iGoalCount;

	// Use this for initialization
	void Start ()
    {
        fActiveTime = 0.0f;
        // Floors the duration so the division in Update never divides by zero; a 0 set in the
        // inspector becomes 0.001 s, which is an almost instant jump.
        scoreUpdateTime = Mathf.Max(scoreUpdateTime, 0.001f);
	}
	
	public void TriggerStatsDisplay( int iScore, int iPreviousBest, int iGoals, float fTimeLeft )
    {
        // Resetting the clock restarts the count-up if the display is triggered again.
        fActiveTime = 0.0f;
        bDisplayActive = true;

        iCurrentScore = iScore;
        iPreviousBestScore = iPreviousBest;
        iGoalCount = iGoals;

        if(animsToTrigger != null )
        {
            for(int i=0; i<animsToTrigger.Length; ++i )
            {
                Animation anim = animsToTrigger[i];
                if(anim!=null)
                {
                    anim.Play();
                }
            }
        }

        if( scoreLabel != null )
        {
            scoreLabel.text = "0";
        }

        if( multiplierLabel != null )
        {
            multiplierLabel.text = "x" + iGoalCount.ToString();
        }

        if( premultipliedScoreLabel != null )
        {
            // Time left goes into this label with three decimals, e.g. 12.5 is shown as 12.500.
            premultipliedScoreLabel.text = fTimeLeft.ToString("F3");
        }

        if( bestScoreLabel != null )
        {
            // A tie keeps the previous best and shows no banner; only a strictly higher score
            // counts as a new record.
            bestScoreLabel.text = (iCurrentScore>iPreviousBestScore) ? iCurrentScore.ToString() : iPreviousBestScore.ToString();
        }

        if( newHighScoreLabel != null )
        {
            newHighScoreLabel.text = (iCurrentScore>iPreviousBestScore) ? "NEW HIGH SCORE!!" : string.Empty;
        }
    }
	
	// Update is called once per frame
	void Update ()
    {
        if(bDisplayActive)
        {
            // Example with the defaults (3 s delay, 3 s duration) and a score of 900: at 4.5 s the
            // fraction is (4.5-3)/3 = 0.5, so 450 is shown. Before 3 s the fraction clamps to 0
            // and after 6 s to 1. The cast truncates toward zero.
            int iScoreValue = (int)Mathf.Lerp( 0.0f, 
                                               iCurrentScore, 
                                               Mathf.Clamp01( (fActiveTime-delayOnScoreUpdate) / scoreUpdateTime ) );
            if( scoreLabel != null )
            {
                scoreLabel.text = iScoreValue.ToString();
            }

            // The clock advances after the label is set, so the first frame after triggering uses
            // 0 elapsed time.
            fActiveTime += Time.deltaTime;
        }
	}
}
