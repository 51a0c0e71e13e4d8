/*
 * Opens the pause menu when this object is clicked, unless the level is already complete. The menu
 * hierarchy is activated, the ball stops taking input, time is slowed almost to a stop, and the
 * button hides itself.
 */
using UnityEngine;

public class HandlePauseButton : MonoBehaviour
{
    public Ball playerBall;
    public GameObject pauseMenuHierarchy;

    // Use this for initialization
    void Start ()
    {
        if( playerBall == null )
        {
            Debug.LogError("Player Ball not hooked into pause button script!");
        }

        if( pauseMenuHierarchy == null )
        {
            Debug.LogError("Pause Menu Hierarchy not hooked into pause button script!");
        }
	}
	

    public void TriggerPauseMenu()
    {
        if( pauseMenuHierarchy != null )
        {
            pauseMenuHierarchy.SetActive(true);
        }

        if( playerBall != null )
        {
            playerBall.SetIgnoreInput(true);
        }

        // Time is set to 0.001 rather than 0, so time-scaled motion still creeps forward at a
        // thousandth of normal speed.
        Time.timeScale = 0.001f;
        // Hiding the button also stops further OnMouseDown calls until something activates it
        // again.
        gameObject.SetActive(false);
    }

    void OnMouseDown()
    {
        if (LevelSession.GetInstance() != null && LevelSession.GetInstance().IsLevelComplete())
        {
            return;
        }

        TriggerPauseMenu();
    }
}
