using UnityEngine;

/// <summary>
/// While active, a tutorial is registered with TutorialManager and receives every event.
/// </summary>
public abstract class Tutorial_Base : MonoBehaviour 
{
	public Tutorial_Base tutorialToActivate;
	public bool startsActive = false;
	private bool isActive = false;
	
	protected bool isComplete = false;
	
	public Animator animationToPlayOnComplete; //eternal animator to trigger tutorial-completed animation
	public string animationTriggerName = "";
	
	//public methods

	/// <summary>
	/// Handle some event and do whatever is needed, exclusive to each tutorial type
	/// </summary>
	/// <param name="tutorialEvent">Tutorial event.</param>
	public abstract void HandleEvent(TutorialEvents tutorialEvent);
	
	void Start()
	{
		TutorialStart();
	}
	
	/// <summary>
	/// A derived class that declares its own Start must call this, because Unity then invokes that
	/// Start instead of this one.
	/// </summary>
	protected void TutorialStart()
	{
		if(startsActive)
		{
			ActivateTutorial();
		}
	}
	
	/// <summary>
	/// Unregisters on destroy so the manager stops calling this tutorial.
	/// </summary>
	void OnDestroy()
	{
		DeactivateTutorial();
	}
	
	public void ActivateTutorial()
	{
		if(isActive)
		{
			return;
		}
		
		//singleton safety - in case the tutorialmanager doesnt exist yet
		if(null == TutorialManager.GetInstance())
		{
			Debug.LogError("Could not retrieve TutorialManager instance! Tutorial will not activate");
			return;
		}
		
		TutorialManager.GetInstance().RegisterTutorial(this);
		isActive = true;
	}
	
	public void DeactivateTutorial()
	{
		if(!isActive)
		{
			return;
		}
		
		//singleton safety - in case the tutorialmanager doesnt exist yet
		if(null == TutorialManager.GetInstance())
		{
			Debug.LogError("Could not retrieve TutorialManager instance! Tutorial will not activate");
			return;
		}
		
		TutorialManager.GetInstance().UnregisterTutorial(this);
		isActive = false;
	}
	
	//protected methods
	protected void TutorialComplete()
	{
		// isComplete is set first, so HandleEvent ignores any further events. The next tutorial in
		// the chain is activated last.
		isComplete = true;
		if(null != animationToPlayOnComplete)
		{
			animationToPlayOnComplete.SetTrigger(animationTriggerName);
		}
		DeactivateTutorial();
		
		if(null != tutorialToActivate)
		{
			tutorialToActivate.ActivateTutorial();
		}
	}
}
