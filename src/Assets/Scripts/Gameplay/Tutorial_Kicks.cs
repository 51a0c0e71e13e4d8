/*
 * Counts kick-received events toward targetKicksCount and shows progress as current/target. On
 * reaching the target it completes the tutorial, records it in the save system and runs an
 * EndOfLevel on the same object if one is present. A dropped or off-screen ball resets the count
 * to zero.
 */
using UnityEngine;

public class Tutorial_Kicks : Tutorial_Base 
{
	//public members
	public int targetKicksCount = 5;
	public TextMesh progressText;
	
	//private members
	private int currentKicksCount;
	
	// Use this for initialization
	void Start () 
	{
		// A target below 1 could never be matched, because the count starts at zero and rises by
		// one.
		if(targetKicksCount <= 0)
		{
			Debug.LogWarning("Target kick count is 0 or less. Is this intentional? Setting to 1");
			targetKicksCount = 1;
		}
		
		currentKicksCount = 0;
		
		if(null == progressText)
		{
			Debug.LogWarning("No textMesh provided for kicks tutorial. Won't display on output");
		}
		else
		{
			progressText.text = currentKicksCount.ToString() + "/" + targetKicksCount.ToString();
		}
		
		// Registers last, after the count and text are ready, if startsActive is set.
		TutorialStart();
	}
	
	public override void HandleEvent(TutorialEvents tutorialEvent)
	{
		if(isComplete)
		{
			Debug.Log("Completed Kicks tutorial is still active.");
			return;
		}
		
		if(tutorialEvent == TutorialEvents.TE_KICK_RECEIVED)
		{
			currentKicksCount++;  
			Debug.Log("Kicks tutorial progress [" + currentKicksCount + " of " + targetKicksCount + "] kicks");
			
			if(null != progressText)
			{
				progressText.text = currentKicksCount.ToString() + "/" + targetKicksCount.ToString();
			}
			
			// Exact match: TutorialComplete sets isComplete, so later events return early and the
			// count stops here.
			if(currentKicksCount == targetKicksCount)
			{
				TutorialComplete();
				SaveGameSystem.GetInstance().SetTutorialComplete(2);
				EndOfLevel tutorialEndOfLevel = gameObject.GetComponent<EndOfLevel>();
				if(tutorialEndOfLevel != null)
				{
					tutorialEndOfLevel.DoEndOfLevel();
				}

				Debug.Log("*** KICK TUTORIAL COMPLETE [" + currentKicksCount + " OF " + targetKicksCount + " REACHED]");
			}
		}
		else if(tutorialEvent == TutorialEvents.TE_BALLDROPPED || tutorialEvent == TutorialEvents.TE_BALL_OFFSCREEN)
		{
			Debug.Log("Kicks tutorial, ball-drop detected, resetting progress to 0");
			currentKicksCount = 0;
			Debug.Log("Kicks tutorial progress [" + currentKicksCount + " of " + targetKicksCount + "] kicks");
			
			if(null != progressText)
			{
				progressText.text = currentKicksCount.ToString() + "/" + targetKicksCount.ToString();
			}
		}
	}
}
