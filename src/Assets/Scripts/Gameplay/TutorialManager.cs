using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// TUTORIALMANAGER
/// 
/// calls into each tutorial prefab per event
/// </summary>
/// 
public class TutorialManager : MonoBehaviour
{
	//-----------------------------------------------------------------
	// PRIVATE MEMBERS
	//-----------------------------------------------------------------
	/// <summary>The singleton instance.</summary>
	private static TutorialManager s_Instance;
	
	/// <summary>A flag to only create if we need to</summary>
	private static bool s_NeedsCreation = true;
	
	/// <summary>
	/// Tutorials receive events in registration order, and each tutorial appears at most once.
	/// </summary>
	private List< Tutorial_Base > m_ActiveTutorials = new List<Tutorial_Base>();
	
	//secret list we can iterate over in case we make any changes to the main list
	private List<Tutorial_Base> m_ActiveTutorialsCopy = new List<Tutorial_Base>();
	
	
	//-----------------------------------------------------------------
	// CONSTRUCTOR / DESTRUCTOR
	//-----------------------------------------------------------------
	/// <summary>
	/// When the component has been enabled
	/// </summary>
	private void OnEnable()
	{
		// Assign static Instance
		if (null != s_Instance && this != s_Instance)
		{
			// The newest enabled manager wins. The older one is destroyed, and the tutorials
			// registered with it are lost.
			Debug.LogError("ERROR: We already have an instance of the TutorialManager. Destroying existing one. Certain Tutorials may not update!");
			Destroy (s_Instance.gameObject);
			s_Instance = null;
		}
		
		s_Instance = this;
		// Survives scene loads, so registrations carry across levels.
		DontDestroyOnLoad(gameObject);
	}

	/// <summary>
	/// When the component is about to be destroyed
	/// </summary>
	private void OnDestroy()
	{
		// Remove the static Instance
		if(this == s_Instance)
		{
			s_Instance = null;
		}
	}
	

	//-----------------------------------------------------------------
	// PUBLIC FUNCTIONS
	//-----------------------------------------------------------------
	/// <summary>
	/// For singleton instancing
	/// </summary>
	/// <returns>The TutorialManager for this game</returns>
	public static TutorialManager GetInstance()
	{
		// Creates a manager on request at most once per run. After that, if the instance is gone,
		// null is returned and callers must check for it.
		if(null == s_Instance && s_NeedsCreation)
		{
			Debug.LogWarning("Creating TutorialManager instance on-request");
			GameObject ownerObj = new GameObject("TutorialManager");
			s_Instance = ownerObj.AddComponent<TutorialManager>();
			DontDestroyOnLoad(ownerObj);
			s_NeedsCreation = false;
		}
		
		return s_Instance;
	}
	
	public void RegisterTutorial(Tutorial_Base tutorial)
	{
		if(null == tutorial)
		{
			Debug.LogError("Trying to register null tutorial. Should not happen");
			return;
		}
		
		// Duplicates are rejected so that a tutorial never receives one event twice.
		if(m_ActiveTutorials.Contains(tutorial))
		{
			Debug.LogWarning("Attempting to register a tutorial multiple times!");
			return;
		}
		
		m_ActiveTutorials.Add(tutorial);
	}
	
	public void UnregisterTutorial(Tutorial_Base tutorial)
	{
		if(null == tutorial)
		{
			Debug.LogError("Trying to unregister a null tutorial. Should not happen");
			return;
		}
		
		if(!m_ActiveTutorials.Contains(tutorial))
		{
			Debug.LogWarning("Attempting to unregister a tutorial that's not active!");
			return;
		}
		
		m_ActiveTutorials.Remove(tutorial);
	}
	
	public void HandleTutorialEvent(TutorialEvents tutorialEvent)
	{
		
		//we need to iterate a copy of the list, in case a tutorial unregisters itself
		//during an event. This could cause enumerator errors
		for(int i = 0; i < m_ActiveTutorials.Count; ++i)
		{
			// The snapshot is taken per call and cleared at the end. A tutorial registered during
			// an event is first called on the next event. One unregistered during an event is
			// still called this time.
			m_ActiveTutorialsCopy.Add (m_ActiveTutorials[i]);
		}
		int count = m_ActiveTutorialsCopy.Count;
		for(int i = 0; i < count; ++i)
		{
			Tutorial_Base tutorial = m_ActiveTutorialsCopy[i];
			if(null == tutorial)
			{
				Debug.LogError("Null tutorial found in active-tutorials. Should not happen!");
			}
			else
			{
				tutorial.HandleEvent(tutorialEvent);
			}
		}
		m_ActiveTutorialsCopy.Clear();
	}
	
}
