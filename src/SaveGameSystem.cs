using UnityEngine;
using System.Security.Cryptography;

/// <summary>
/// Singleton holding tutorial completion flags and per-level best scores, mirrored into PlayerPrefs
/// under keys made of a prefix plus the zero-based index.
/// </summary>
public class SaveGameSystem : MonoBehaviour
{
	/// <summary>
	/// When the stored version differs from this, OnEnable rewrites every key from the values it
	/// just loaded.
	/// </summary>
	private const int m_ciSaveGameVersion = 2;
	
	private const int m_ciNumTutorials = 5;
	
	private const int m_ciNumLevels = 7;
	
    /// <summary>
    /// Changing any of these key strings leaves existing saved progress unread.
    /// </summary>
    private const string anySavedString = "SoccerKO_Scrooge_AnyGamesSaved";
    private const string saveGameVersionString = "SoccerKO_Scrooge_SaveGameVersion";
    private const string tutorialCompleteString = "SoccerKO_Scrooge_TutorialComplete_";
    private const string levelBestScoreString = "SoccerKO_Scrooge_BestScore_Level_";

    static SaveGameSystem s_Instance = null;
    
    private int[] aiTutorialCompletion = new int[m_ciNumTutorials];
    
    private int[] aiLevelsBestScore = new int[m_ciNumLevels];

    private static bool s_NeedsCreation = true;
    
    private void ClearOutSaveData()
    {
    	// Tutorials
    	for ( int i=0; i<m_ciNumTutorials; i++ )
    	{
    		aiTutorialCompletion[i] = 0;
    	}
    	
    	// Tournaments/Levels
    	for ( int i=0; i<m_ciNumLevels; i++ )
    	{
    		aiLevelsBestScore[i] = 0;
    	}
    }
    
    /// <summary>
    /// Order matters: clear the arrays, write defaults if nothing was ever saved, load, then
    /// rewrite if the version differs. Values stored under the current keys survive that rewrite.
    /// </summary>
    void OnEnable()
    {
        // The older instance is the one destroyed, so the newest enabled object wins.
        if (s_Instance != null && s_Instance != this)
        {
            Debug.LogError("ERROR: We already have an instance of the SaveGameSystem. Destroying existing one.");
            Destroy(s_Instance.gameObject);
            s_Instance = null;
        }
        s_Instance = this;

        DontDestroyOnLoad(gameObject);

		// Clear out arrays
		ClearOutSaveData();
		
		// Any games saved? We may be starting a new game, and need to create the PlayerPrefs data on that basis
        if (PlayerPrefs.GetInt(anySavedString, 0)  == 0)
        {
            // Writes the zeroed arrays so that every key exists before the load below.
            FullSaveGameData();
        }
        
        // So, there should be valid PlayerPref data now, so load it
        LoadSaveGameData();

        // Check save-game version to see if the user has progress from an earlier version of the game which we need to upgrade
        if (PlayerPrefs.GetInt(saveGameVersionString, 0) != m_ciSaveGameVersion)
        {
        	// Lost data because of an upgrade, so rewrite with data from this version
		    FullSaveGameData();
        }
    }

    void OnDestroy()
    {
        if (s_Instance == this) s_Instance = null;
    }

    /// <summary>
    /// Creates an object at most once per run. If that instance is later destroyed, this returns
    /// null, so callers must check.
    /// </summary>
    public static SaveGameSystem GetInstance()
    {
    // Need to also stop anything being done when we're in the process of destroying it...
        if ((s_Instance == null) && (s_NeedsCreation == true))
        {
            // Didn't find the instance in the scene so make a new one and then attach to it....
            GameObject oGameObject = new GameObject("SaveGameSystem");
            // AddComponent runs OnEnable straight away, so data is already loaded before this
            // returns.
            s_Instance = oGameObject.AddComponent<SaveGameSystem>();
            DontDestroyOnLoad(oGameObject);
            s_NeedsCreation = false;
        }

        return s_Instance;
    }
    
    public void FullSaveGameData()
    {
    	Debug.Log("Performing full save-game!");
        	
		PlayerPrefs.SetInt(anySavedString, 1);
		PlayerPrefs.SetInt(saveGameVersionString, m_ciSaveGameVersion);	        
        
        
        // Tutorial completion        
        for ( int i=0; i<m_ciNumTutorials; i++ )
        {
        	// For example, tutorial 2 is stored under tutorialCompleteString followed by "2".
        	PlayerPrefs.SetInt(tutorialCompleteString+i.ToString(), aiTutorialCompletion[i]);
        }
        
        // Tournament/Level scores
        for ( int i=0; i<m_ciNumLevels; i++ )
        {
        	PlayerPrefs.SetInt(levelBestScoreString+i.ToString(), aiLevelsBestScore[i]);
        }
    }
    
    private void LoadSaveGameData()
    {
        if (PlayerPrefs.GetInt(anySavedString, 0) == 0)
        {
        	ClearOutSaveData();
        	return;
        }

        // Tutorial completion        
        for ( int i=0; i<m_ciNumTutorials; i++ )
        {
        	aiTutorialCompletion[i] = PlayerPrefs.GetInt(tutorialCompleteString+i.ToString(), 0);
        }
        
        // Tournament/Level scores
        for ( int i=0; i<m_ciNumLevels; i++ )
        {
        	aiLevelsBestScore[i] = PlayerPrefs.GetInt(levelBestScoreString+i.ToString(), 0);
        }
    }    
    
    public void SetTutorialComplete(int iTutorialNumber)
    {
    	if (( iTutorialNumber < 0 ) || ( iTutorialNumber >= m_ciNumTutorials ))
    	{
    		Debug.LogWarning("SetTutorialComplete: Out of bounds tutorial number specified [" + iTutorialNumber + " of " + (m_ciNumTutorials-1) + "], ignoring!");
    		return;
    	}

        // Completion is stored as 1, and IsTutorialComplete treats only exactly 1 as complete.
        aiTutorialCompletion[iTutorialNumber] = 1;
        PlayerPrefs.SetInt(tutorialCompleteString+iTutorialNumber.ToString(), 1);
    }
    
    public bool IsTutorialComplete(int iTutorialNumber)
    {
    	if (( iTutorialNumber < 0 ) || ( iTutorialNumber >= m_ciNumTutorials ))
    	{
    		Debug.LogWarning("IsTutorialComplete: Out of bounds tutorial number specified [" + iTutorialNumber + " of " + (m_ciNumTutorials-1) + "], returning false!");
    		return false;
    	}
    	
    	return ( aiTutorialCompletion[iTutorialNumber] == 1 ) ? true : false;
    }
    
    public void SetEndOfLevelInformation(int iLevelNumber, int iScore)
    {
    	if (( iLevelNumber < 0 ) || ( iLevelNumber >= m_ciNumLevels ))
    	{
    		Debug.LogWarning("SetEndOfLevelInformation: Out of bounds level number specified [" + iLevelNumber + " of " + (m_ciNumLevels-1) + "], ignoring!");
    		return;
    	}
    	
    	// Only a strictly higher score replaces the record, so equal scores and scores of zero or
    	// less against an unplayed level change nothing.
    	if ( iScore > aiLevelsBestScore[iLevelNumber] )
    	{
    		aiLevelsBestScore[iLevelNumber] = iScore;
	        PlayerPrefs.SetInt(levelBestScoreString+iLevelNumber.ToString(), iScore);
    	}
    }

    public void GetLevelRecordInformation(int iLevelNumber, out int iScore)
    {
    	if (( iLevelNumber < 0 ) || ( iLevelNumber >= m_ciNumLevels ))
    	{
    		Debug.LogWarning("GetLevelRecordInformation: Out of bounds level number specified [" + iLevelNumber + " of " + (m_ciNumLevels-1) + "], returning 'empty' values!");
    		// An out-of-range level reads the same as an unplayed one.
    		iScore = 0; // empty pot...
    		return;
    	}
    	
    	iScore = aiLevelsBestScore[iLevelNumber];
    }    
}
