/*
 * Counts target-hit events toward targetTargetHitCount. On reaching it, completes the tutorial,
 * records completion in the save system and runs an EndOfLevel on the same object if one is
 * present. Nothing resets the count.
 */
using UnityEngine;

public class Tutorial_Targets : Tutorial_Base 
{
	//public members
	public int tutorialLevelNumber;
	public int targetTargetHitCount = 1;
	public TextMesh progressText;
	
	//private members
	private int currentTargetHitCount;
	
	// Use this for initialization
	void Start () 
	{
		// Targets below 1 are raised to 1 so that the rising count can match exactly.
		if(targetTargetHitCount <= 0)
		{
			Debug.LogWarning("Target target-hit count is 0 or less. Is this intentional? Setting to 1");
			targetTargetHitCount = 1;
		}
		
		currentTargetHitCount = 0;
		
		if(null == progressText)
		{
			Debug.LogWarning("No textMesh provided for obstacle-training tutorial. Won't display on output");
		}
		else
		{
			progressText.text = currentTargetHitCount.ToString() + "/" + targetTargetHitCount.ToString();
		}
		
		TutorialStart();
	}
	
	public override void HandleEvent(TutorialEvents tutorialEvent)
	{
		if(isComplete)
		{
			Debug.Log("Completed Targets tutorial is still active.");
			return;
		}
		
		// Each TE_TARGET_HIT adds one, so with the default target of 1 the first hit completes.
		if(tutorialEvent == TutorialEvents.TE_TARGET_HIT)
		{
			currentTargetHitCount++;  
			Debug.Log("Targets tutorial progress [" + currentTargetHitCount + " of " + targetTargetHitCount + "] targets");
			
			if(null != progressText)
			{
				progressText.text = currentTargetHitCount.ToString() + "/" + targetTargetHitCount.ToString();
			}
			
			if(currentTargetHitCount == targetTargetHitCount)
			{
				TutorialComplete();
				// The save call takes tutorialLevelNumber minus one, so level 3 passes 2.
				SaveGameSystem.GetInstance().SetTutorialComplete(tutorialLevelNumber - 1);
				EndOfLevel tutorialEndOfLevel = gameObject.GetComponent<EndOfLevel>();
				if(tutorialEndOfLevel != null)
				{
					tutorialEndOfLevel.DoEndOfLevel();
				}
			}
		}
	}
}
