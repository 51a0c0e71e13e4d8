/*
 * Counts kickup events toward targetKickupCount and shows current/target on the text mesh. On
 * reaching the target it completes the tutorial, marks it done in the save system and runs an
 * EndOfLevel on the same object if one is present. Only a dropped ball resets the count; an
 * off-screen ball does not.
 */
using UnityEngine;

public class Tutorial_KickupCount : Tutorial_Base 
{
	//public members
	public int targetKickupCount = 5;
	public TextMesh progressText;
	
	//private members
	private int currentKickupCount;
	
	// Use this for initialization
	void Start () 
	{
		// A target below 1 is raised to 1, since the count starts at zero and can only equal the
		// target by counting up one at a time.
		if(targetKickupCount <= 0)
		{
			Debug.LogWarning("Target kickup count is 0 or less. Is this intentional? Setting to 1");
			targetKickupCount = 1;
		}
		
		currentKickupCount = 0;
		
		if(null == progressText)
		{
			Debug.LogWarning("No textMesh provided for kickup tutorial. Won't display on output");
		}
		else
		{
			progressText.text = currentKickupCount.ToString() + "/" + targetKickupCount.ToString();
		}
		
		TutorialStart();
	}
	
	public override void HandleEvent(TutorialEvents tutorialEvent)
	{
		if(isComplete)
		{
			Debug.Log("Completed KickupCount tutorial is still active.");
			return;
		}
		
		if(tutorialEvent == TutorialEvents.TE_KICKUP)
		{
			currentKickupCount++;  
			Debug.Log("Kickup tutorial progress [" + currentKickupCount + " of " + targetKickupCount + "] kickups");
			
			if(null != progressText)
			{
				progressText.text = currentKickupCount.ToString() + "/" + targetKickupCount.ToString();
			}
			
			if(currentKickupCount == targetKickupCount)
			{
				TutorialComplete();
				SaveGameSystem.GetInstance().SetTutorialComplete(0);
				EndOfLevel tutorialEndOfLevel = gameObject.GetComponent<EndOfLevel>();
				if(tutorialEndOfLevel != null)
				{
					tutorialEndOfLevel.DoEndOfLevel();
				}

				Debug.Log("*** KICKUP TUTORIAL COMPLETE [" + currentKickupCount + " OF " + targetKickupCount + " REACHED]");
			}
		}
		else if(tutorialEvent == TutorialEvents.TE_BALLDROPPED)
		{
			Debug.Log("Kickup tutorial, ball-drop detected, resetting progress to 0");
			currentKickupCount = 0;
			Debug.Log("Kickup tutorial progress [" + currentKickupCount + " of " + targetKickupCount + "] kickups");
			
			if(null != progressText)
			{
				progressText.text = currentKickupCount.ToString() + "/" + targetKickupCount.ToString();
			}
		}
	}
}
