/*
 * Counts trigger-hit events toward targetTriggerCount and shows current/target on the text mesh.
 * At the target it completes the tutorial, marks iTutorialNumber complete in the save system and
 * runs an EndOfLevel on the same object if one is present.
 */
using UnityEngine;

public class Tutorial_ObstacleTraining : Tutorial_Base 
{
	//public members
	public int iTutorialNumber = -1;
	public int targetTriggerCount = 1;
	public TextMesh progressText;
	
	//private members
	private int currentTriggerCount;
	
	// Use this for initialization
	void Start () 
	{
		// Only warns: a negative number is still passed to the save system on completion.
		if(iTutorialNumber < 0)
		{
			Debug.LogWarning("Need to specify a valid tutorial number to complete!");
		}
		
		// A target below 1 is raised to 1, since the count rises from zero in steps of one and
		// must match exactly.
		if(targetTriggerCount <= 0)
		{
			Debug.LogWarning("Target trigger count is 0 or less. Is this intentional? Setting to 1");
			targetTriggerCount = 1;
		}
		
		currentTriggerCount = 0;
		
		if(null == progressText)
		{
			Debug.LogWarning("No textMesh provided for obstacle-training tutorial. Won't display on output");
		}
		else
		{
			progressText.text = currentTriggerCount.ToString() + "/" + targetTriggerCount.ToString();
		}
		
		TutorialStart();
	}
	
	public override void HandleEvent(TutorialEvents tutorialEvent)
	{
		if(isComplete)
		{
			Debug.Log("Completed ObstacleTraining tutorial is still active.");
			return;
		}
		
		if(tutorialEvent == TutorialEvents.TE_TRIGGER_HIT)
		{
			currentTriggerCount++;  
			Debug.Log("ObstacleTraining tutorial progress [" + currentTriggerCount + " of " + targetTriggerCount + "] triggers");
			
			if(null != progressText)
			{
				progressText.text = currentTriggerCount.ToString() + "/" + targetTriggerCount.ToString();
			}
			
			// With target 3, the third TE_TRIGGER_HIT completes, and any later ones return at the
			// isComplete check.
			if(currentTriggerCount == targetTriggerCount)
			{
				TutorialComplete();
				SaveGameSystem.GetInstance().SetTutorialComplete(iTutorialNumber);
				EndOfLevel tutorialEndOfLevel = gameObject.GetComponent<EndOfLevel>();
				if(tutorialEndOfLevel != null)
				{
					tutorialEndOfLevel.DoEndOfLevel();
				}
			}
		}
	}
}
